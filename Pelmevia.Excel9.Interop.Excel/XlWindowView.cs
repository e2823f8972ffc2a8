using System.Runtime.InteropServices;

namespace Pelmevia.Excel9.Interop.Excel
{
   /// <summary>
   /// Enumerates the window views.
   /// </summary>
   [ComVisible(false)]
   public enum XlWindowView
   {
      /// <summary>
      /// Normal
      /// </summary>
      xlNormalView = 1,
      /// <summary>
      /// Page Break Preview
      /// </summary>
      xlPageBreakPreview = 2,
   }
}
