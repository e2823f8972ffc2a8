using System.Runtime.InteropServices;

namespace Pelmevia.Excel9.Interop.Excel
{
   /// <summary>
   /// Enumerates the templates a new workbook can be based on; keep these explicit values
   /// unchanged, since the spreadsheet application reads them as numbers.
   /// </summary>
   [ComVisible(false)]
   public enum XlWBATemplate
   {
      /// <summary>
      /// Chart template
      /// </summary>
      xlWBATChart = -4109,
      /// <summary>
      /// International macro sheet
      /// </summary>
      xlWBATExcel4IntlMacroSheet = 4,
      /// <summary>
      /// Excel version 4 macro sheet
      /// </summary>
      xlWBATExcel4MacroSheet = 3,
      /// <summary>
      /// Worksheet Template
      /// </summary>
      xlWBATWorksheet = -4167,
   }
}
