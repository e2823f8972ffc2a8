using System.Runtime.InteropServices;

namespace Pelmevia.Excel9.Interop.Excel
{
   /// <summary>
   /// Specifies a window or pane.
   /// </summary>
   [ComVisible(false)]
   public enum XlWindowType
   {
      /// <summary>
      /// The window displays a chart
      /// </summary>
      xlChartAsWindow = 5,
      /// <summary>
      /// The window displays a chart with no cell gridlines, row and column headings, cell pointer, or scroll bars
      /// </summary>
      xlChartInPlace = 4,
      /// <summary>
      /// The window displays the Microsoft Excel Clipboard.
      /// </summary>
      xlClipboard = 3,
      /// <summary>
      /// The window displays information (Microsoft Excel 4.0&#8209;style add-in use only)
      /// </summary>
      xlInfo = -4129,
      /// <summary>
      /// The window displays a workbook
      /// </summary>
      xlWorkbook = 1,
   }
}
