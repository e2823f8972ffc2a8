using System.Runtime.InteropServices;

namespace Pelmevia.Excel9.Interop.Excel
{
   /// <summary>
   /// Enumerates toolbar protection types
   /// </summary>
   [ComVisible(false)]
   public enum XlToolbarProtection
   {
      /// <summary>
      /// Can't move/ dock any button
      /// </summary>
      xlNoButtonChanges = 1,
      /// <summary>
      /// No changes
      /// </summary>
      xlNoChanges = 4,
      /// <summary>
      /// Can't dock/ hide/ resize/ close toolbar
      /// </summary>
      xlNoDockingChanges = 3,
      /// <summary>
      /// Can't change shape, position, size, name
      /// </summary>
      xlNoShapeChanges = 2,
      /// <summary>
      /// No Protection at all
      /// </summary>
      xlToolbarProtectionNone = -4143
   }
}
