/*
 * Maps between CSV text and objects of T by reflection. The constructor gathers T's public
 * instance properties, except those marked CsvIgnoreAttribute, into an ordered column map keyed by
 * CsvName or property name. Reading and writing both walk that map. Deserializing reads a header
 * line, joins physical lines until quotes balance, and splits each record with a quote-aware state
 * machine. It then converts each cell by its property type and either throws or collects
 * CsvDeserializeError entries. Serializing writes an optional header, one line per item and an
 * optional EOF line. File-based calls use DefaultFileName plus DefaultCsvFileExtension inside a
 * given folder.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml.Serialization;
using SELBERO.DTM.Exceptions;

namespace SELBERO.DTM.General.CsvSerialize
{
    public class CsvSerializer<T> : ISerializer where T : class, new()
    {
        /// <summary>
        /// Column name to property, filled in ascending CsvOrder groups by the constructor. Header
        /// and rows are written in this order, and reading looks entries up by header name.
        /// </summary>
        private Dictionary<string, PropertyInfo> m_Properties = new Dictionary<string, PropertyInfo>();
        /// <summary>
        /// With UseTextQualifier off, these characters force quoting. For values, the Separator is
        /// checked in addition.
        /// </summary>
        private static char[] CHARACTERS_THAT_MUST_BE_QUOTED = { ',', '"', '\n' };
        public CsvSerializer()
        {
            DefaultCsvFileExtension = "csv";
            ExportHeader = true;
            RowNumberColumnTitle = "RowNumber";
            UseTextQualifier = true;
            DefaultDateTimeSerializer = date => date.ToString("yyyy-MM-ddTHH:mm:ss");
            // Accepts the writer's format first and, if that fails, retries with a trailing UTC
            // offset such as +02:00. A failure of the retry propagates to the cell's error
            // handling.
            DefaultDateTimeDeserializer = value =>
                {
                    try
                    {
                        return DateTime.ParseExact(value, "yyyy-MM-ddTHH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
                    }
                    catch
                    {
                        return DateTime.ParseExact(value, "yyyy-MM-ddTHH:mm:sszzz", System.Globalization.CultureInfo.InvariantCulture);
                    }
                };
            // German culture writes decimals with a comma, which is why columns default to
            // semicolon separation.
            DefaultCultureInfo = new System.Globalization.CultureInfo("de-DE");
            Separator = ";";
            UseEofLiteral = false;

            Type t = typeof(T);
            // The file name comes from a CsvFilename attribute on T, otherwise from the type name.
            // For example, a class Device with no attribute maps to Device.csv.
            object[] attr = t.GetCustomAttributes(typeof(CsvFilename), true);
            if (attr != null && attr.Length > 0)
            {
                DefaultFileName = ((CsvFilename)attr[0]).Filename;
            }
            else
            {
                DefaultFileName = t.Name;
            }

            PropertyInfo[] properties = t.GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.GetProperty | BindingFlags.SetProperty);
            if (properties != null)
            {
                SortedList<int, Dictionary<string, PropertyInfo>> tempdictionary = new SortedList<int, Dictionary<string, PropertyInfo>>();
                foreach (PropertyInfo p in properties)
                {
                    if (ToolFunctions.GetXmlAttribute<CsvIgnoreAttribute>(p) == null)
                    {
                        // Properties without CsvOrder get int.MaxValue and therefore come after
                        // all ordered ones.
                        int sortid = int.MaxValue;
                        CsvOrder order = ToolFunctions.GetXmlAttribute<CsvOrder>(p);
                        string propertyname = p.Name;
                        if (order != null)
                        {
                            sortid = order.Sortid;
                        }
                        CsvName namecolumn = ToolFunctions.GetXmlAttribute<CsvName>(p);
                        if (namecolumn != null)
                        {
                            propertyname = namecolumn.Name;
                        }

                        // Within one order group, a repeated column name overwrites the earlier
                        // property. The same name in two different groups makes the Add below
                        // throw ArgumentException.
                        if (!tempdictionary.ContainsKey(sortid))
                        {
                            tempdictionary[sortid] = new Dictionary<string, PropertyInfo>();
                        }
                        tempdictionary[sortid][propertyname] = p;
                    }
                }

                // SortedList enumerates keys in ascending order. With Sortid 2 on Name, 1 on Id
                // and none on Note, the columns come out as Id, Name, Note.
                foreach (KeyValuePair<int, Dictionary<string, PropertyInfo>> tempb in tempdictionary)
                {
                    foreach (KeyValuePair<string, PropertyInfo> tempc in tempb.Value)
                    {
                        m_Properties.Add(tempc.Key, tempc.Value);
                    }
                }
            }
        }

        /// <summary>
        /// Default CultureInfo (for example for shortdatetimepattern) is "de-DE".
        /// </summary>
        public System.Globalization.CultureInfo DefaultCultureInfo { get; set; }
        /// <summary>
        /// If not set, a default formatter is used to convert string to DateTime.
        /// </summary>
        public Func<string, DateTime> DefaultDateTimeDeserializer { get; set; }
        /// <summary>
        /// If not set, a default formatter is used to convert DateTime to string.
        /// </summary>
        public Func<DateTime, string> DefaultDateTimeSerializer { get; set; }
        /// <summary>
        /// Default filename, if deserializer is used without a filename.
        /// </summary>
        public string DefaultFileName { get; set; }
        /// <summary>
        /// If deserializer is used without filename, a file is searched with the DefaultfileName and DefaultCsvFileExtension.
        /// </summary>
        public string DefaultCsvFileExtension { get; set; }
        /// <summary>
        /// If set, a header is exported at first line.
        /// </summary>
        public bool ExportHeader { get; set; }
        /// <summary>
        /// When set, a empty line in the CSVFile will be ignored.
        /// If not set and an empty line is found an exception of type ExceptionInvalidCsvFormat will be thrown.
        /// </summary>
        public bool IgnoreEmptyLines { get; set; }
        /// <summary>
        /// A definable string in a CSVFile, that will be replaced with Environment.Newline at time of deserialization.
        /// </summary>
        public string NewlineReplacement { get; set; }
        /// <summary>
        /// Title of the row number column. On deserialization this column is skipped unless a property has this name.
        /// </summary>
        public string RowNumberColumnTitle { get; set; }
        /// <summary>
        /// Separator of columns in csv-file.
        /// </summary>
        public string Separator { get; set; }
        /// <summary>
        /// If true, last line of file is "EOF" (for compatibility with SMP3-Teststand).
        /// </summary>
        public bool UseEofLiteral { get; set; }
        /// <summary>
        /// If set, the strings are exported with double quotes.
        /// </summary>
        public bool UseTextQualifier { get; set; }

        /// <summary>
        /// Opens and closes the file itself. With no error list, any bad cell throws.
        /// </summary>
        public IList<T> Deserialize(string filename)
        {
            IList<T> list = null;
            using (StreamReader streamreader = new StreamReader(filename))
            {
                list = this.Deserialize(streamreader);
            }
            return list;
        }

        private IList<T> Deserialize(string filename, List<CsvDeserializeError> errorlist)
        {
            IList<T> list = null;
            using (var streamreader = new StreamReader(filename))
            {
                list = this.Deserialize(streamreader, errorlist);
            }
            return list;
        }

        public IList<T> Deserialize(Stream stream)
        {
            // Disposing this reader also closes the caller's stream.
            using (var sr = new StreamReader(stream))
            {
                return this.Deserialize(sr);
            }
        }

        public IList<T> Deserialize(StreamReader sr)
        {
            return Deserialize(sr, null);
        }

        /// <summary>
        /// With errorlist null, format and conversion errors throw. Otherwise they are recorded and
        /// reading continues.
        /// </summary>
        private IList<T> Deserialize(StreamReader sr, List<CsvDeserializeError> errorlist)
        {
            string[] headers = null;

            List<string> data = new List<string>();
            try
            {
                // The header is split by the whole Separator string. Empty input makes ReadLine
                // return null, and the resulting NullReferenceException is wrapped as
                // ExceptionInvalidCsvFormat below.
                headers = sr.ReadLine().Split(new string[] { Separator }, StringSplitOptions.None);
                string line = null;
                while ((line = sr.ReadLine()) != null)
                {
                    // An odd quote count means a quoted field runs onto the next physical line.
                    // For example, 1;"first followed by second" becomes one record with
                    // Environment.NewLine inside the value. Joining stops at end of input even if
                    // the quotes stay unbalanced.
                    while (line.Count(ch => ch == '"') % 2 != 0)
                    {
                        string next = sr.ReadLine();
                        if (next == null) break;
                        line += Environment.NewLine + next;
                    }
                    data.Add(line);
                }
            }
            catch (Exception ex)
            {
                throw new ExceptionInvalidCsvFormat("The CSV File is Invalid. See Inner Exception for more inoformation.", ex);
            }

            if (this.UseTextQualifier)
            {
                // Only one leading and one trailing quote are removed from each header. Doubled
                // quotes inside a header are left as they are.
                for (int i = 0; i < headers.Length; i++)
                {
                    string column = headers[i];
                    if (column.Length > 0)
                    {
                        if (column.IndexOf("\"") == 0)
                        {
                            column = column.Substring(1);
                        }

                        if (column[column.Length - 1].ToString() == "\"")
                        {
                            column = column.Substring(0, column.Length - 1);
                        }
                        headers[i] = column;
                    }
                }
            }

            List<T> list = new List<T>();
            // i counts records, not physical lines. The header is excluded and a joined multi-line
            // record counts once, so i + 1 is the record number.
            for (int i = 0; i < data.Count; i++)
            {
                string line = data[i];
                if (line.Trim() == "")
                {
                    // A blank last record is always skipped. Other blank records are skipped only
                    // with IgnoreEmptyLines set; otherwise they are recorded, or thrown when there
                    // is no error list.
                    if (IgnoreEmptyLines || i == data.Count - 1) continue;
                    if (errorlist != null)
                    {
                        // The error entry carries i + 1, while its message text shows i.
                        errorlist.Add(new CsvDeserializeError(i + 1, "", "", new ExceptionInvalidCsvFormat(string.Format("Error: Empty line at line number: {0}", i))));
                        continue;
                    }
                    else
                    {
                        throw new ExceptionInvalidCsvFormat(string.Format("Error: Empty line at line number: {0}", i));
                    }
                }
                List<string> values = new List<string>();
                bool inColumn = false;
                bool inQuotes = false;
                int position = 0;
                int lineLength = line.Length;
                StringBuilder currentValue = new StringBuilder();
                // Only the first character of Separator acts as the delimiter here, even though
                // the header was split by the full string.
                char delim = Separator[0];
                // Traces with ';': a;b gives [a, b], with a added at the separator and b at the
                // end. "a";"b" adds each value at its closing quote. "x""y" gives x"y. "a;b" keeps
                // the separator inside the value. a; gives [a, ""].
                while (position < line.Length)
                {
                    char c = line[position++];
                    if (c == '"')
                    {
                        if (inQuotes && position < lineLength && line[position] == '"')
                        {                            // If we are in quotes and the next character is also a quote            
                            currentValue.Append('"');
                            position++;                                                    // then append the quote and move on            
                        }
                        else if (inQuotes)
                        {                                                    // Else if we're in quotes, this character     
                            values.Add(currentValue.ToString());                            //  is the closing quote, so add this value            
                            currentValue = new StringBuilder();
                            inQuotes = false;                                                // and turn off inQuotes          
                        }
                        else
                        {                                                    //Otherwise, turn on inQuotes and inColumn        
                            inQuotes = true;
                            inColumn = true;
                        }
                    }
                    else if (c == delim)
                    {                                        // If this character is the delimiter
                        if (!inColumn)
                        {                                                // and we're not in a column 
                            inQuotes = true;                                                 // then it's actually the first delimiter, so turn on inQuotes    
                        }
                        if (inQuotes)
                        {                                                // If we're in quotes somewhere    
                            if (!inColumn)
                            {                                            //  but not in a column (meaning this is the second delimiter in a row)   
                                values.Add(currentValue.ToString());                        //   add this value   
                                currentValue = new StringBuilder();
                                inQuotes = false;                                            //   and turn off inQuotes  
                            }
                            else
                            {                                                    // else we are in a column while in quotes   
                                currentValue.Append(c);                                     //   append the delim    
                            }
                        }
                        else
                        {                                                        // else we're neither in quotes nor a column   
                            // After a closed quoted value, a separator followed by a non-quote
                            // starts an unquoted value. So "a";b still yields [a, b], with b added
                            // after the loop.
                            if (position == lineLength || line[position] != '"')
                            {    // If we're at the end of the line or the next value isn't a quote  
                                inQuotes = true;                                             // then turn on inQuotes    
                                inColumn = false;                                            // and turn off inColumn, cause we're actually not in a column  
                            }
                        }
                    }
                    else
                    {
                        currentValue.Append(c);
                        // else we have a normal character to add    
                    }
                }
                // A value is still pending unless the record ended on a closing quote, which has
                // already added it.
                if (inQuotes || !inColumn)
                {
                    values.Add(currentValue.ToString());
                }

                T item = new T();
                var _item = item as ICsvItem;
                // Types that implement ICsvItem receive the record number, for example 1 for the
                // first line after the header.
                if (_item != null) _item.LineNumber = i + 1;

                for (int j = 0; j < values.Count; j++)
                {
                    // Values are matched to headers by position. Values beyond the header count
                    // are dropped, and properties with no matching column keep whatever new T()
                    // gave them.
                    if (j >= headers.Length) break;
                    string column = headers[j];
                    // This title check is case-sensitive, unlike the property lookup below. The
                    // column is skipped unless some property key has exactly that name.
                    if (column.Equals(RowNumberColumnTitle))
                    {
                        if (!m_Properties.Any(a => a.Key.Equals(RowNumberColumnTitle)))
                        {
                            continue;
                        }
                    }

                    string value = values[j];
                    if (NewlineReplacement != null)
                    {
                        // Values are trimmed only when NewlineReplacement is set, and only after
                        // the replacement.
                        value = value.Replace(NewlineReplacement, Environment.NewLine).Trim();
                    }
                    // Header names match property keys ignoring case. A column without a match
                    // yields a default pair whose Value is null, so it is skipped.
                    PropertyInfo property = m_Properties.FirstOrDefault(a => a.Key.Equals(column, StringComparison.InvariantCultureIgnoreCase)).Value;
                    if (property == null) continue;

                    try
                    {
                        object entry = null;
                        if ((property.PropertyType == typeof(DateTime)) ||
                            property.PropertyType == typeof(DateTime?))
                        {
                            // An empty date cell leaves entry null.
                            if (!string.IsNullOrEmpty(value) && this.DefaultDateTimeDeserializer != null)
                            {
                                entry = this.DefaultDateTimeDeserializer(value);
                            }
                        }
                        else if ((property.PropertyType == typeof(decimal)) ||
                            property.PropertyType == typeof(decimal?))
                        {
                            if (!string.IsNullOrEmpty(value))
                            {
                                // Decimals parse with DefaultCultureInfo, so with de-DE the cell
                                // 1,5 becomes 1.5.
                                entry = TypeDescriptor.GetConverter(property.PropertyType).ConvertFrom(null, DefaultCultureInfo, value); 
                            }
                        }
                        else
                        {
                            // All other types convert without DefaultCultureInfo.
                            entry = TypeDescriptor.GetConverter(property.PropertyType).ConvertFrom(value);
                        }
                        property.SetValue(item, entry, null);
                    }
                    catch (Exception ex)
                    {
                        // With an error list, the failing cell is recorded and the row continues.
                        // The item is still added, with that property unchanged.
                        if (errorlist != null)
                        {
                            errorlist.Add(new CsvDeserializeError(i + 1, column, value, ex));
                        }
                        else
                        {
                            throw;
                        }
                    }
                }
                list.Add(item);
            }
            return list;
        }

        /// <summary>
        /// Returns null when the file does not exist instead of throwing. Bad content still throws.
        /// </summary>
        public IList<object> DeserializeFromPath(string path)
        {
            IList<object> list = null;
            string s = Path.Combine(path, this.DefaultFileName + "." + this.DefaultCsvFileExtension);
            if (File.Exists(s))
            {
                list = Deserialize(s).Cast<object>().ToList();
            }
            return list;
        }

        /// <summary>
        /// errorlist is always a fresh non-null list. A missing file is recorded as entry 0 with
        /// ExceptionFileNotFound, and null is returned.
        /// </summary>
        public IList<object> DeserializeFromPath(string path, out IList<CsvDeserializeError> errorlist)
        {
            IList<object> list = null;
            string s = Path.Combine(path, this.DefaultFileName + "." + this.DefaultCsvFileExtension);
            List<CsvDeserializeError> _errorlist = new List<CsvDeserializeError>();
            errorlist = _errorlist;
            if (File.Exists(s))
            {
                list = Deserialize(s, _errorlist).Cast<object>().ToList();
            }
            else
            {
                errorlist.Add(new CsvDeserializeError(0, "", "", new ExceptionFileNotFound(s)));
            }
            return list;
        }


        public void Serialize(string destpath, IList<object> data, bool append, Encoding encoding = null)
        {
            var x = new List<T>();
            if (data != null)
            {
                foreach (object item in data)
                {
                    // The cast uses as, so items that are not T become null entries.
                    x.Add(item as T);
                }
            }
            Serialize(destpath, x, append, encoding);
        }
        public void Serialize(string destpath, IList<T> data, bool append, Encoding encoding = null)
        {
            // Writes to destpath/DefaultFileName.DefaultCsvFileExtension, appending when asked.
            // Without an encoding it uses UTF-8 without a byte order mark.
            using (StreamWriter sw = new StreamWriter(Path.Combine(destpath, this.DefaultFileName + "." + this.DefaultCsvFileExtension), append, encoding ?? new UTF8Encoding(false)))
            {
                this.Serialize(sw, data);
            }
        }

        public void Serialize(StreamWriter wr, IList<T> data)
        {
            StringBuilder csv = new StringBuilder();
            var temp = new List<string>();
            int zeile = 0;
            // The header is written only into an empty stream, so appending to an existing file
            // adds rows without repeating it. Reading BaseStream.Length needs a seekable stream.
            if (wr.BaseStream.Length == 0 && this.ExportHeader)
            {
                zeile++;
                csv.AppendLine(GetHeader());
            }
            if (data != null)
            {
                foreach (var item in data)
                {
                    zeile++;
                    temp.Clear();
                    foreach (var entry in m_Properties)
                    {
                        PropertyInfo property = entry.Value;
                        string s = null;
                        object value = property.GetValue(item, null);
                        if (value != null)
                        {
                            // A nullable DateTime arrives boxed as DateTime, so it takes this
                            // branch too.
                            if (value.GetType() == typeof(DateTime))
                            {
                                if (this.DefaultDateTimeSerializer != null)
                                {
                                    s = this.DefaultDateTimeSerializer((DateTime)value);
                                }
                            }
                            else if (value.GetType() == typeof(decimal))
                            {
                                CsvFormat xmlFormat = ToolFunctions.GetXmlAttribute<CsvFormat>(property);
                                if (xmlFormat != null && !string.IsNullOrEmpty(xmlFormat.Format))
                                {
                                    // A CsvFormat format such as 0.00 with de-DE turns 3.5 into
                                    // 3,50.
                                    s = ((decimal)value).ToString(xmlFormat.Format, DefaultCultureInfo);
                                }
                            }
                            // This covers unformatted decimals, DateTime without a serializer, and
                            // every other type.
                            if (s == null)
                            {
                                s = value is decimal ? ((decimal)value).ToString(DefaultCultureInfo) : value.ToString();
                            }
                        }
                        else
                        {
                            s = "";
                        }
                        // With UseTextQualifier every value is quoted, empty ones included.
                        // Otherwise only values containing a comma, quote, newline or the
                        // separator are quoted. Inner quotes are doubled, so say "hi" becomes "say
                        // ""hi""".
                        if (UseTextQualifier || s.IndexOfAny(CsvSerializer<T>.CHARACTERS_THAT_MUST_BE_QUOTED) > -1 || s.Contains(Separator))
                            s = "\"" + s.Replace("\"", "\"\"") + "\"";

                        temp.Add(s);
                    }
                    csv.AppendLine(string.Join(Separator.ToString(), temp.ToArray()));
                }
                // The EOF line is added only when data is non-null, as a single-cell line.
                if (UseEofLiteral)
                {
                    temp.Clear();
                    temp.Add("EOF");
                    csv.AppendLine(string.Join(Separator.ToString(), temp.ToArray()));
                }
            }
            // All text is built in memory and written in one call at the end.
            wr.Write(csv.ToString());
        }


        /// <summary>
        /// Builds the header in the same order as the rows. Headers are quoted when
        /// UseTextQualifier is set or a name contains a comma, quote or newline.
        /// </summary>
        private string GetHeader()
        {
            var temp = new List<string>();
            foreach (var entry in m_Properties)
            {
                PropertyInfo property = entry.Value;
                string s;
                object[] attr = property.GetCustomAttributes(typeof(CsvName), true);
                if (attr != null && attr.Length > 0)
                {
                    s = ((CsvName)attr[0]).Name;
                }
                else
                {
                    s = property.Name;
                }
                if (UseTextQualifier || s.IndexOfAny(CsvSerializer<T>.CHARACTERS_THAT_MUST_BE_QUOTED) > -1)
                    s = "\"" + s.Replace("\"", "\"\"") + "\"";
                temp.Add(s);
            }
            return string.Join(Separator.ToString(), temp.ToArray());
        }
    }

    /// <summary>
    /// An attribute that stores a maximum string length given at construction.
    /// </summary>
    public class CsvStringMaxLength : Attribute
    {
        public CsvStringMaxLength(int maxlength)
        {
            this.MaxLength = maxlength;
        }
        public int MaxLength { get; private set; }
    }
}
