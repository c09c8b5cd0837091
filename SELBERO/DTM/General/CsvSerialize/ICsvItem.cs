namespace SELBERO.DTM.General.CsvSerialize
{
    /// <summary>
    /// An item to serialize and deserialize with ISerializer.
    /// </summary>
    public interface ICsvItem
    {
        /// <summary>
        /// Set and get the line number in file.
        /// </summary>
        int LineNumber { get; set; }
    }
}
