using System.Runtime.InteropServices;

namespace Pelmevia.Excel9.Interop.Excel
{
   /// <summary>
   /// Enumerates the Window states
   /// </summary>
   [ComVisible(false)]
   public enum XlWindowState
   {
      /// <summary>
      /// Window Maximized
      /// </summary>
      xlMaximized = -4137,
      /// <summary>
      /// Window Minimized
      /// </summary>
      xlMinimized = -4140,
      /// <summary>
      /// Window Normal
      /// </summary>
      xlNormal = -4143,
   }
}
