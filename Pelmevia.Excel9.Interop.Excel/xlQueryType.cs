/*
 * Six query sources numbered 1 to 7; no member has 3.
 */
namespace Pelmevia.Excel9.Interop.Excel
{
    public enum xlQueryType
    {
        xlODBCQuery = 1,
        xlDAORecordSet = 2,
        xlWebQuery = 4,
        xlOLEDBQuery = 5,
        xlTextImport = 6,
        xlADORecordset = 7,
    }
}
