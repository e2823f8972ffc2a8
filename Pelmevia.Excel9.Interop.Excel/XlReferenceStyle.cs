/*
 * The two reference styles get_Address accepts: A1 and R1C1.
 */
namespace Pelmevia.Excel9.Interop.Excel
{
   public enum XlReferenceStyle
   {
      xlA1 = 1,
      xlR1C1 = -4150,
   }
}
