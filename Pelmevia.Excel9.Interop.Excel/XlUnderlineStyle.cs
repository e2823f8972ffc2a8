using System;
using System.Runtime.InteropServices;

namespace Pelmevia.Excel9.Interop.Excel
{
   /// <summary>
   /// Enumerates style of underlining.
   /// </summary>
   [ComVisible(false)]
   public enum XlUnderlineStyle
   {
      /// <summary>
      /// Double underline.
      /// </summary>
      xlUnderlineStyleDouble = -4119,
      /// <summary>
      /// Double accounting-style underline.
      /// </summary>
      xlUnderlineStyleDoubleAccounting = 5,
      /// <summary>
      /// No Underline
      /// </summary>
      xlUnderlineStyleNone = -4142,
      /// <summary>
      /// Single underline
      /// </summary>
      xlUnderlineStyleSingle = 2,
      /// <summary>
      /// Single accounting-style underline
      /// </summary>
      xlUnderlineStyleSingleAccounting = 4,
   }
}
