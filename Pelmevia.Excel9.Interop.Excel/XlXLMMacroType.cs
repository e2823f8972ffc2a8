using System;
using System.Runtime.InteropServices;

namespace Pelmevia.Excel9.Interop.Excel
{
   /// <summary>
   /// Enumerates the types of macros.
   /// </summary>
   [ComVisible(false)]
   public enum XlXLMMacroType
   {
      /// <summary>
      /// This macro behaves as a Command or an Action
      /// </summary>
      xlCommand = 2,
      /// <summary>
      /// This macro behaves as a Function
      /// </summary>
      xlFunction = 1,
      /// <summary>
      /// This is a VBA macro. Not an XLM one.
      /// </summary>
      xlNotXLM = 3,
   }
}
