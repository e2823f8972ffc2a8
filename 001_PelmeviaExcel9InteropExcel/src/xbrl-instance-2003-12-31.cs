namespace Pelmevia.Excel9.Interop.Excel
{
    /// <summary>
    /// Numeric values are passed unchanged to the spreadsheet application through COM, so they must
    /// keep these exact numbers.
    /// </summary>
    public enum xLSubtototalLocationType
    {
        xlAtTop = 1,
        xlAtBottom = 2,
    }

    public enum xlColumnDataType
    {
        xlGeneralFormat = 1,
        xlTextFormat = 2,
        xlMDYFormat = 3,
        xlDMYFormat = 4,
        xlYMDFormat = 5,
        xlMYDFormat = 6,
        xlDYMFormat = 7,
        xlYDMFormat = 8,
        xlSkipColumn = 9,
        xlEMDFormat = 10,
    }

    public enum xlDisplayDrawingObjects
    {
        /// <summary>
        /// The value -4104 stands apart from the small positive values around it, so none of these
        /// numbers may be renumbered.
        /// </summary>
        xlDisplayShapes = -4104,
        xlHide = 3,
        xlPlaceholders = 2,
    }

    public enum xlQueryType
    {
        /// <summary>
        /// The values skip 3, so no member should be given that number.
        /// </summary>
        xlODBCQuery = 1,
        xlDAORecordSet = 2,
        xlWebQuery = 4,
        xlOLEDBQuery = 5,
        xlTextImport = 6,
        xlADORecordset = 7,
    }

    public enum xlWebFormatting
    {
        xlWebFormattingAll = 1,
        xlWebFormattingRTF = 2,
        xlWebFormattingNone = 3,
    }

    public enum xlWebSelectionType
    {
        xlEntirePage = 1,
        xlAllTables = 2,
        xlSpecifiedTables = 3,
    }

}
