using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Globalization;

namespace SELBERO.DTM.General.CsvSerialize
{
    /// <summary>
    /// Interface for serializer and desrializer for csv.
    /// </summary>
    public interface ISerializer
    {
        /// <summary>
        /// Separator for csv.
        /// </summary>
        string Separator { get; set; }

        /// <summary>
        /// Default culture if number or float variable is NumberCulture.Default.
        /// </summary>
        CultureInfo DefaultCultureInfo { get; set; }
        /// <summary>
        /// Exports the csv-File into a List-Object.
        /// </summary>
        /// <param name="path">IFilename.</param>
        /// <returns>List of deserialized objects.</returns>
        IList<object> DeserializeFromPath(string path);

        /// <summary>
        /// Deserializes the csv-File into a List-Object, returns list of deserialization errors.
        /// </summary>
        /// <param name="path">Filename.</param>
        /// <param name="errorlist">List of CsvDeserializeError.</param>
        /// <returns>List of deserialized objects.</returns>
        IList<object> DeserializeFromPath(string path, out IList<CsvDeserializeError> errorlist);

        /// <summary>
        /// Serializes a List-Object to the a CSV file.
        /// </summary>
        /// <param name="destpath">Destination Path.</param>
        /// <param name="data">Datalist.</param>
        /// <param name="append">Append data or overwrite a file.</param>
        /// <param name="encoding">System.Text.Encoding.</param>
        void Serialize(string destpath, IList<object> data, bool append, System.Text.Encoding encoding = null);
    }
}
