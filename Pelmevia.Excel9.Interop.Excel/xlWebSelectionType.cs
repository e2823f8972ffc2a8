/*
 * Three selections numbered 1 to 3: entire page, all tables, specified tables.
 */
namespace Pelmevia.Excel9.Interop.Excel
{
    public enum xlWebSelectionType
    {
        xlEntirePage = 1,
        xlAllTables = 2,
        xlSpecifiedTables = 3,
    }
}
