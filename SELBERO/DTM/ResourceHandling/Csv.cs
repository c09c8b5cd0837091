/*
 * Reads a CSV file line by line: each Read returns the fields of the next line with their quotes
 * removed, or null at the end of the file.
 */
using System.IO;
using Microsoft.VisualBasic.FileIO;

namespace SELBERO.DTM.ResourceHandling
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class Csv
    {
        TextFieldParser m_Parser;

        public Csv(StreamReader sr, string separator)
        {
            // the parser closes its reader at the end of the file: sr stays open, so that it can be read again
            m_Parser = new TextFieldParser(new StringReader(sr.ReadToEnd()));
            m_Parser.SetDelimiters(separator);
            m_Parser.HasFieldsEnclosedInQuotes = true;
            m_Parser.TrimWhiteSpace = false;
        }

        public string[] Read()
        {
            return m_Parser.ReadFields();
        }
    }
}
