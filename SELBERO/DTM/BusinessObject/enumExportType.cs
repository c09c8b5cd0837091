namespace SELBERO.DTM.BusinessObject
{
    /// <summary>
    /// Export type csv, txt or XML.
    /// </summary>
    public enum enumExportType
    {
        /// <summary>
        /// Use file extension for csv, txt or xml.
        /// </summary>
        UseExtension = 0,
        /// <summary>
        /// CSV file.
        /// </summary>
        Csv,
        /// <summary>
        /// Plain text file.
        /// </summary>
        Txt,
        /// <summary>
        /// XML file.
        /// </summary>
        Xml
    }
}
