/*
 * Writes the business object's selected data items to a CSV, text or XML file, and reads such
 * files back into those items. The dialog methods let the user pick a file and pass the chosen
 * filter index on to the file-name methods, which do the work. Export and import choose items the
 * same way: device variables plus any names given in addvars. Each format starts with the device
 * name, the time and an optional raw-variable name. A multiline raw variable is stored as one
 * entry per line and put back together on import. A separate import fills a key/value dictionary
 * from a text file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using SELBERO.DTM.ResourceHandling;
using System.Windows.Forms;
using Jigfdt.Fdt100;
using SELBERO.DTM.DataItems;
using SELBERO.DTM.General;
using CWGenericBase;
using CWBaseDefinitions;

namespace SELBERO.DTM.BusinessObject
{
    /// <summary>
    /// Class for export/import of device data into a file as CSV, txt, XML.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class ExportImportDeviceData : BaseClass
    {
        /// <summary>
        /// Scope name for resource access.
        /// </summary>
        public const string CLNG_SCOPE = "frmExport";
        /// <summary>
        /// Resource label name for csv filter.
        /// </summary>
        public const string CLNG_FILTERCSV = "FilterCsv";
        /// <summary>
        /// Resource label name for txt filter.
        /// </summary>
        public const string CLNG_FILTERTXT = "FilterTxt";
        /// <summary>
        /// Resource label name for XML filter.
        /// </summary>
        public const string CLNG_FILTERXML = "FilterXml";

        /// <summary>
        /// Signature for devicename line in csv file.
        /// </summary>
        private const string CDEVICE = "#DEVICE#";
        /// <summary>
        /// Signature for time line in csv file.
        /// </summary>
        private const string CTIME = "#TIME#";
        /// <summary>
        /// Signature for a row variable line in csv file.
        /// </summary>
        private const string CRAW = "#RAW#";

        /// <summary>
        /// Reference to business object.
        /// </summary>
        private BaseBo m_Bo;
        /// <summary>
        /// Last exception in export.
        /// </summary>
        private Exception m_LastExportException;
        /// <summary>
        /// CSV separator
        /// </summary>
        private string m_CSVSeparator = ",";
        /// <summary>
        /// If true (actual default value) only variables with associated write command (exists in list of write commands in businessobject member ExportCmdList) will be exported.
        /// </summary>
        public bool OnlyExportVariablesWithAssociatedCmd { get; set; } = true;

        /// <summary>
        /// Constructur.
        /// </summary>
        /// <param name="bo">Reference to business object.</param>
        public ExportImportDeviceData(BaseBo bo)
            : base(bo.Tracer)
        {
            // m_Bo supplies every item list, command lookup, resource label, dialog and error
            // message used by export and import; it is kept until Dispose clears it.
            m_Bo = bo;
        }

        /// <summary>
        /// Dispose method.
        /// </summary>
        /// <param name="disposing">timing.</param>
        /// <returns>Result.</returns>
        protected override bool Dispose(bool disposing)
        {
            // Both branches set res to true, so m_Bo is always cleared once Dispose runs; after
            // that any export or import call would dereference a null m_Bo, so none may be called
            // on a disposed instance.
            bool res = false;
            // Finalization
            if (disposing)
            {
                try
                {
                    // free managed
                    res = true;
                }
                catch
                {
                }
            }
            else
            {
                // free unmanaged
                res = true;
            }

            if (res == true)
            {
                m_Bo = null;
            }
            return res;
        }

        /// <summary>
        /// Method for device data export.
        /// </summary>
        /// <param name="rawvariablename">Raw variable name or empty string.</param>
        /// <param name="addvars">Additional variables to be exported.</param>
        /// <returns>True on success.</returns>
        public bool ExportToFile(string rawvariablename = "", params string[] addvars)
        {
            // Stays false when the user cancels the dialog, so the caller cannot tell a cancel
            // from a failed write.
            bool res = false;

            using (SaveFileDialog dlg = new SaveFileDialog())
            {
                // Builds three "label(*.ext)|*.ext" pairs from localized resource labels, with
                // English text as fallback; this pair order sets the 1-based FilterIndex read
                // below: 1 CSV, 2 text, 3 XML.
                dlg.Filter = ToolFunctions.GetLabel(m_Bo.DTMModule.Resource, CLNG_SCOPE, CLNG_FILTERCSV, "CSV Files", "", false) + "(*.csv)|*.csv|" +
                    ToolFunctions.GetLabel(m_Bo.DTMModule.Resource, CLNG_SCOPE, CLNG_FILTERTXT, "Text Files", "", false) + "(*.txt)|*.txt|" +
                               ToolFunctions.GetLabel(m_Bo.DTMModule.Resource, CLNG_SCOPE, CLNG_FILTERXML, "XML Files", "", false) + "(*.xml)|*.xml";
                dlg.FilterIndex = 1;
                dlg.DefaultExt = "csv";
                dlg.OverwritePrompt = true;
                dlg.ValidateNames = true;
                dlg.RestoreDirectory = true;

                res = dlg.ShowDialog() == DialogResult.OK;

                if (res)
                {
                    // The format comes from the selected filter, not from the typed extension:
                    // "data.xml" saved with the CSV filter (index 1) falls to the default case and
                    // is written as CSV. The UseExtension start value is replaced in every case.
                    enumExportType etype = enumExportType.UseExtension;
                    switch (dlg.FilterIndex)
                    {
                        case 2:
                            etype = enumExportType.Txt;
                            break;
                        case 3:
                            etype = enumExportType.Xml;
                            break;
                        default:
                            etype = enumExportType.Csv;
                            break;
                    }

                    // Passes the chosen name and format on; its result, including false after a
                    // write failure, is returned unchanged.
                    res = ExportToFile(dlg.FileName, etype, rawvariablename, addvars);
                }
            }

            return res;
        }

        /// <summary>
        /// Method for device data export.
        /// </summary>
        /// <param name="filename">Exportfile fullname.</param>
        /// <param name="exporttype">Export type (csv, txt or xml).</param>
        /// <param name="rawvariablename">Raw variable name or empty string.</param>
        /// <param name="addvars">Additional variables to be exported.</param>
        /// <returns>True on success.</returns>
        public bool ExportToFile(string filename, enumExportType exporttype, string rawvariablename = "", params string[] addvars)
        {
            // res becomes true only after the whole file is written. Failures during the write are
            // kept for LastWriteException; earlier failures are only traced.
            bool res = false;
            try
            {
                Tracer.TraceIn();
                // Cleared first so that LastWriteException describes only this call.
                m_LastExportException = null;

                if (exporttype == enumExportType.UseExtension)
                {
                    // The extension is compared after lowercasing, so "A.TXT" gives Txt; any other
                    // extension, or none, gives Csv.
                    string ext = System.IO.Path.GetExtension(filename.ToLower());
                    switch (ext)
                    {
                        case ".txt":
                            exporttype = enumExportType.Txt;
                            break;
                        case ".xml":
                            exporttype = enumExportType.Xml;
                            break;
                        default:
                            exporttype = enumExportType.Csv;
                            break;
                    }
                }

                try
                {
                    // FileMode.Create truncates an existing file; a failure to open it (bad path,
                    // locked file) is caught by the inner catch.
                    using (Stream fstream = new FileStream(filename, FileMode.Create, FileAccess.Write))
                    {
                        // The StreamWriter serves the CSV and text branches; the XML branch writes
                        // through its own XmlWriter on the same fstream.
                        System.IO.StreamWriter sw = new StreamWriter(fstream);

                        // Select variables to save with actual model
                        List<DataItem> list = new List<DataItem>();
                        // Keeps device variables and any item whose Name equals an addvars entry:
                        // with addvars {"Mode"}, a non-device item "Mode" is exported and other
                        // non-device items are dropped. Import repeats this selection, so only
                        // these names are taken back.
                        foreach (DataItem di in m_Bo.ExportDataItemList)
                        {
                            bool onlydevicevar = di.IsDeviceVariable;
                            // A params array is null when a caller passes null explicitly, hence
                            // the check before the loop.
                            if (onlydevicevar == false && addvars != null)
                            {
                                foreach (string varname in addvars)
                                {
                                    if (di.Name == varname)
                                    {
                                        onlydevicevar = true;
                                        break;
                                    }
                                }
                            }

                            if (onlydevicevar)
                            {
                                list.Add(di);
                            }
                        }

                        switch (exporttype)
                        {
                            case enumExportType.Csv:
                                // CSV records are two quoted fields joined by m_CSVSeparator; with
                                // "," and device name "X" this line reads "#DEVICE#","X". Import
                                // compares that second field with DtmDeviceName.
                                sw.WriteLine("\"" + CDEVICE + "\"" + m_CSVSeparator + "\"" + m_Bo.DTMModule.DtmDeviceName + "\"");
                                // In a custom format string, '/' and ':' are replaced by the
                                // current culture's date and time separators. Import skips the
                                // #TIME# record.
                                sw.WriteLine("\"" + CTIME + "\"" + m_CSVSeparator + "\"" + System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + "\"");
                                if (rawvariablename != "")
                                {
                                    // With the raw name given, the header takes three records,
                                    // which is the number the CSV and text imports inspect for
                                    // #DEVICE# and #RAW#.
                                    sw.WriteLine("\"" + CRAW + "\"" + m_CSVSeparator + "\"" + rawvariablename + "\"");
                                }
                                foreach (DataItem di in list)
                                {
                                    // While OnlyExportVariablesWithAssociatedCmd is true (the
                                    // default), an item is written only if m_Bo.GetCmd(di.Id)
                                    // returns a command; when it is false, every selected item is
                                    // written.
                                    if (OnlyExportVariablesWithAssociatedCmd == false || m_Bo.GetCmd(di.Id) != null)
                                    {
                                        // The value comes from ExportValueString; the CSV import
                                        // writes the read text back through ValueString.
                                        sw.WriteLine("\"" + di.Name + "\"" + m_CSVSeparator + "\"" + di.ExportValueString + "\"");
                                    }
                                }
                                if (rawvariablename != "")
                                {
                                    // If GetDataItem finds no such item, no raw rows are written,
                                    // but the #RAW# header record stays in the file.
                                    DataItem rawvar = m_Bo.GetDataItem(rawvariablename);
                                    if (rawvar != null)
                                    {
                                        // rawvariable may be multiline. Save line per line.
                                        string[] rawvalues = rawvar.ExportValueString.Split('\n');
                                        // Example: "A\nB\n" splits into "A", "B" and ""; the empty
                                        // piece is skipped, so two rows are written. On import
                                        // each piece gets '\n' appended, which gives "A\nB\n"
                                        // again.
                                        foreach (string val in rawvalues)
                                        {
                                            if (val != "")
                                            {
                                                sw.WriteLine("\"" + rawvariablename + "\"" + m_CSVSeparator + "\"" + val + "\"");
                                            }
                                        }
                                    }
                                }
                                break;
                            case enumExportType.Txt:
                                // The text format uses unquoted name=value lines with the same
                                // three header keys as CSV.
                                sw.WriteLine(CDEVICE + "=" + m_Bo.DTMModule.DtmDeviceName);
                                sw.WriteLine(CTIME + "=" + System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss"));
                                if (rawvariablename != "")
                                {
                                    sw.WriteLine(CRAW + "=" + rawvariablename);
                                }
                                foreach (DataItem di in list)
                                {
                                    if (OnlyExportVariablesWithAssociatedCmd == false || m_Bo.GetCmd(di.Id) != null)
                                    {
                                        // The part before '=' is the key that import matches
                                        // against DataItem.Name.
                                        sw.WriteLine(di.Name + "=" + di.ExportValueString);
                                    }
                                }
                                if (rawvariablename != "")
                                {
                                    DataItem rawvar = m_Bo.GetDataItem(rawvariablename);
                                    if (rawvar != null)
                                    {
                                        // rawvariable may be multiline. Save line per line.
                                        string[] rawvalues = rawvar.ExportValueString.Split('\n');
                                        // Unlike the CSV and XML branches, empty pieces are
                                        // written here too, as lines with nothing after '='.
                                        foreach (string val in rawvalues)
                                        {
                                            sw.WriteLine(rawvariablename + "=" + val);
                                        }
                                    }
                                }
                                break;
                            case enumExportType.Xml:
                                // Indentation only affects layout; import reads elements and
                                // attributes, not whitespace.
                                XmlWriterSettings xmlsettings = new XmlWriterSettings();
                                xmlsettings.Indent = true;
                                // XmlWriter.Create writes to fstream directly, not through sw.
                                // CloseOutput stays at its default of false, so disposing xw
                                // flushes its output but leaves fstream open for the closes below.
                                using (XmlWriter xw = XmlWriter.Create(fstream, xmlsettings))
                                {
                                    // <DtmData device = "device" date = "2014/8/14 13:33:45">
                                    xw.WriteStartDocument();
                                    xw.WriteStartElement("DtmData");
                                    // The "device" and "raw" attributes are what the XML import
                                    // reads back by these exact names; "date" is not read.
                                    xw.WriteAttributeString("device", m_Bo.DTMModule.DtmDeviceName);
                                    xw.WriteAttributeString("date", System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss"));
                                    if (rawvariablename != "")
                                    {
                                        xw.WriteAttributeString("raw", rawvariablename);
                                    }
                                    foreach (DataItem di in list)
                                    {
                                        if (OnlyExportVariablesWithAssociatedCmd == false || m_Bo.GetCmd(di.Id) != null)
                                        {
                                            xw.WriteStartElement("Item");
                                            xw.WriteAttributeString("name", di.Name);
                                            // The label and unit attributes are for human readers
                                            // only; import uses just the name attribute and the
                                            // element text.
                                            xw.WriteAttributeString("label", m_Bo.DTMModule.Resource.GetResourceLabel(di.Name));
                                            // The unit attribute is left out when the unit is null
                                            // or empty.
                                            if (String.IsNullOrEmpty(di.Unit) == false)
                                            {
                                                xw.WriteAttributeString("unit", di.Unit);
                                            }
                                            // WriteString escapes characters such as '<' and '&',
                                            // so values with markup characters survive the round
                                            // trip.
                                            xw.WriteString(di.ExportValueString);
                                            xw.WriteEndElement();
                                        }
                                    }
                                    if (rawvariablename != "")
                                    {
                                        DataItem rawvar = m_Bo.GetDataItem(rawvariablename);
                                        if (rawvar != null)
                                        {
                                            // rawvariable may be multiline. Save line per line.
                                            string[] rawvalues = rawvar.ExportValueString.Split('\n');
                                            // The label is fetched once and shared by every raw
                                            // piece.
                                            string rawlabel = m_Bo.DTMModule.Resource.GetResourceLabel(rawvar.Name);   // Get DD label
                                            foreach (string val in rawvalues)
                                            {
                                                // Empty pieces are skipped, as in the CSV branch.
                                                if (val != "")
                                                {
                                                    xw.WriteStartElement("Item");
                                                    xw.WriteAttributeString("name", rawvariablename);
                                                    xw.WriteAttributeString("label", rawlabel);
                                                    xw.WriteString(val);
                                                    xw.WriteEndElement();
                                                }
                                            }
                                        }
                                    }
                                    // Closes DtmData; WriteEndDocument then ends the document and
                                    // closes any element still open.
                                    xw.WriteEndElement();
                                    xw.WriteEndDocument();
                                }

                                break;
                        }
                        // Closing sw flushes buffered CSV or text lines to the file and closes
                        // fstream too; further Close calls on the closed stream have no effect.
                        sw.Close();
                        fstream.Close();
                    }

                    // Reached only when every write and close succeeded.
                    res = true;
                }
                catch (Exception e)
                {
                    // The exception is kept for LastWriteException instead of being shown;
                    // TraceOut still runs because the catch is inside the outer try.
                    m_LastExportException = e;
                    res = false;
                }
                Tracer.TraceOut();
            }
            catch (Exception ex)
            {
                // Catches failures before the write, such as a null filename when the extension is
                // checked. These are not stored in m_LastExportException, and res stays false.
                Tracer.Exception(TRACE_MODULE.MOD_GENERIC, ex);
            }
            return res;
        }

        /// <summary>
        /// Import a file.
        /// </summary>
        /// <param name="rawvariablename">Name if rawvariable (empty if not employed).</param>
        /// <param name="rawvalidatevar">Name of variable where rowvariable has to be compared to (need also parameter msgrawvariablemissing).</param>
        /// <param name="msgrawvariablemissing">Message to be shown when raw variable compare failes.</param>
        /// <param name="addvars">Input variables that are not device variables and may be imported.</param>
        /// <returns>Result.</returns>
        public bool ImportFromFile(string rawvariablename = "", string rawvalidatevar = "", string msgrawvariablemissing = "", params string[] addvars)
        {
            // Stays false when the user cancels the dialog.
            bool res = false;

            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                dlg.Filter = ToolFunctions.GetLabel(m_Bo.DTMModule.Resource, CLNG_SCOPE, CLNG_FILTERCSV, "CSV Files", "", false) + "(*.csv)|*.csv|" +
                    ToolFunctions.GetLabel(m_Bo.DTMModule.Resource, CLNG_SCOPE, CLNG_FILTERTXT, "Text Files", "", false) + "(*.txt)|*.txt|" +
                               ToolFunctions.GetLabel(m_Bo.DTMModule.Resource, CLNG_SCOPE, CLNG_FILTERXML, "XML Files", "", false) + "(*.xml)|*.xml";
                // Uses the same filter order as export; the chosen index is passed on as the
                // parser selector, so a file is parsed by the selected filter whatever its
                // extension.
                dlg.FilterIndex = 1;
                dlg.DefaultExt = "csv";
                dlg.ValidateNames = true;
                dlg.RestoreDirectory = true;

                res = dlg.ShowDialog() == DialogResult.OK;

                if (res)
                {
                    // FilterIndex 1, 2 or 3 selects the CSV, text or XML case of the private
                    // overload.
                    res = ImportFromFile(dlg.FileName, dlg.FilterIndex, rawvariablename, rawvalidatevar, msgrawvariablemissing, addvars);
                }
            }

            return res;
        }

        /// <summary>
        /// Import a file.
        /// </summary>
        /// <param name="filename">Filename.</param>
        /// <param name="rawvariablename">Name if rawvariable (empty if not employed).</param>
        /// <param name="rawvalidatevar">Name of variable where rowvariable has to be compared to (need also parameter msgrawvariablemissing).</param>
        /// <param name="msgrawvariablemissing">Message to be shown when raw variable compare failes.</param>
        /// <param name="addvars">Input variables that are not device variables and may be imported.</param>
        /// <returns>Success.</returns>
        internal bool ImportFromFile(string filename, string rawvariablename = "", string rawvalidatevar = "", string msgrawvariablemissing = "", params string[] addvars)
        {
            // Index 0 selects the text reader without the header check, and values are stored
            // through SetDefaultValue instead of ValueString.
            return ImportFromFile(filename, 0, rawvariablename, rawvalidatevar, msgrawvariablemissing, addvars);
        }

        /// <summary>
        /// Import a file.
        /// </summary>
        /// <param name="filename">Filename.</param>
        /// <param name="rawvariablename">Name if rawvariable (empty if not employed).</param>
        /// <param name="rawvalidatevar">Name of variable where rowvariable has to be compared to (need also parameter msgrawvariablemissing).</param>
        /// <param name="msgrawvariablemissing">Message to be shown when raw variable compare failes.</param>
        /// <param name="addvars">Input variables that are not device variables and may be imported.</param>
        /// <param name="filterindex">1=csv, 2=txt, 3=xml.</param>
        /// <returns>Success.</returns>
        private bool ImportFromFile(string filename, int filterindex, string rawvariablename = "", string rawvalidatevar = "", string msgrawvariablemissing = "", params string[] addvars)
        {
            // res becomes true only once the device and raw checks pass and reading starts. It
            // stays false for a missing file, a wrong or absent device name, a "No" answer, a
            // filterindex outside 0 to 3, or an exception.
            bool res = false;
            try
            {
                Tracer.TraceIn();

                try
                {
                    // A missing file returns false with no error message.
                    res = System.IO.File.Exists(filename);
                    if (res)
                    {
                        // Read variable and raw data
                        string aline;
                        // sbraw collects every raw piece, each followed by '\n', so the pieces
                        // rejoin into one multiline value.
                        StringBuilder sbraw = new StringBuilder();
                        res = false;

                        // Select variables to read with actual model
                        List<DataItem> list = new List<DataItem>();
                        // Same selection as export: rows naming items outside this list are
                        // ignored.
                        foreach (DataItem di in m_Bo.ExportDataItemList)
                        {
                            bool onlydevicevar = di.IsDeviceVariable;
                            if (onlydevicevar == false && addvars != null)
                            {
                                foreach (string varname in addvars)
                                {
                                    if (di.Name == varname)
                                    {
                                        onlydevicevar = true;
                                        break;
                                    }
                                }
                            }

                            if (onlydevicevar)
                            {
                                list.Add(di);
                            }
                        }

                        // Open file and read the set variables

                        using (StreamReader sr = new StreamReader(filename))
                        {
                            switch (filterindex)
                            {
                                case 1:  // CSV
                                    {
                                        // As used here, Csv.Read returns the fields of one record
                                        // and null at the end of the file.
                                        Csv csvr = new Csv(sr, m_CSVSeparator);

                                        // Header pass: i counts records read, and the loop stops
                                        // after three. Records with fewer than two fields still
                                        // count but are ignored, and #TIME# needs no handling.
                                        int i = 0;
                                        string dline = "";
                                        string rawvalidate = "";
                                        bool reqeustwrongdevice = false;
                                        do
                                        {
                                            string[] aline2 = csvr.Read();
                                            if (aline2 == null)
                                            {
                                                break;
                                            }

                                            i++;
                                            if (aline2.Length >= 2)
                                            {
                                                switch (aline2[0])
                                                {
                                                    case CDEVICE:
                                                        dline = aline2[1];
                                                        break;
                                                    case CRAW:
                                                        rawvalidate = aline2[1];
                                                        break;
                                                    default:
                                                        break;
                                                }
                                            }
                                        } while (i < 3);
                                        // A missing or foreign device name only reports an error;
                                        // reqeustwrongdevice stays false, so nothing is imported
                                        // and res stays false.
                                        if (dline == "")
                                        {
                                            // The detail passed to ErrorMessage is the file name,
                                            // then '|', then the reason.
                                            m_Bo.ErrorMessage("MsgDataFileLoadError", filename + "|Devicename not found");
                                        }
                                        else if (dline != m_Bo.DTMModule.DtmDeviceName)
                                        {
                                            m_Bo.ErrorMessage("MsgDataFileLoadError", filename + "|Devicename " + dline + " invalid");
                                        }
                                        else
                                        {
                                            // The question is asked only when both rawvariablename
                                            // and msgrawvariablemissing are set and rawvalidatevar
                                            // differs from the #RAW# value ("" if no #RAW# record
                                            // was read). Example: rawvalidatevar "Curve" and #RAW#
                                            // "Curve" means no question; a file without #RAW#
                                            // asks, and the default button is No.
                                            if (rawvariablename != "" && msgrawvariablemissing != "" && rawvalidatevar != rawvalidate)
                                            {
                                                reqeustwrongdevice = m_Bo.DTMModule.Dialog.FdtMessageBox(msgrawvariablemissing, MSGBOXTYPE.Question, MSGBOXBTNGROUP.YesNo, MSGBOXBTN.NO) == MSGBOXBTN.YES;
                                            }
                                            else
                                            {
                                                // With no mismatch, or no raw check requested, the
                                                // import goes ahead without asking.
                                                reqeustwrongdevice = true;
                                            }
                                        }

                                        if (reqeustwrongdevice)
                                        {
                                            // Rewinds for the full pass. DiscardBufferedData stops
                                            // the reader from returning text buffered during the
                                            // header pass, and a new Csv starts from the fresh
                                            // reader state.
                                            sr.BaseStream.Position = 0;
                                            sr.DiscardBufferedData();
                                            csvr = new Csv(sr, m_CSVSeparator);
                                            // Set before reading, so a file whose rows match no
                                            // item still returns true.
                                            res = true;
                                            do
                                            {
                                                string[] aline2 = csvr.Read();
                                                if (aline2 == null)
                                                {
                                                    break;
                                                }

                                                if (aline2.Length >= 2)
                                                {
                                                    // Header records are skipped in the full pass.
                                                    if (aline2[0] != CTIME && aline2[0] != CDEVICE && aline2[0] != CRAW)
                                                    {
                                                        // Rows naming the raw variable or the validation
                                                        // variable go to the raw buffer. With the default
                                                        // empty rawvalidatevar, a row with an empty name
                                                        // also lands there.
                                                        if (rawvariablename == aline2[0] || rawvalidatevar == aline2[0])
                                                        {
                                                            // Read raw variable
                                                            sbraw.Append(aline2[1]);
                                                            sbraw.Append('\n');
                                                        }
                                                        else
                                                        {
                                                            // Read device variable
                                                            foreach (DataItem di in list)
                                                            {
                                                                // Only the first item with that name is set. If a
                                                                // name occurs twice in the file, the later row
                                                                // overwrites the earlier value.
                                                                if (di.Name == aline2[0])
                                                                {
                                                                    di.ValueString = aline2[1];
                                                                    di.HasToBeWritten = false;  // To do not initialize communication
                                                                    break;
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            } while (true);

                                            // The buffer is assigned only when a raw name was
                                            // given and GetDataItem finds the item; otherwise the
                                            // collected pieces are dropped.
                                            if (rawvariablename != "")
                                            {
                                                DataItem rawvar = m_Bo.GetDataItem(rawvariablename);
                                                if (rawvar != null)
                                                {
                                                    rawvar.ValueString = sbraw.ToString();
                                                    rawvar.HasToBeWritten = false;  // To do not initialize communication
                                                }
                                            }
                                        }
                                    }
                                    break;
                                // Both indices share one reader; index 0 differs only in skipping
                                // the header check and in using SetDefaultValue.
                                case 0:    // 0 and 2 are identical readers new|old save filter index
                                case 2:    // txt
                                    {
                                        bool reqeustwrongdevice = false;
                                        if (filterindex == 0)
                                        {
                                            // With index 0 the device name is never checked, so a
                                            // file from any device is imported.
                                            reqeustwrongdevice = true;  // Old save filter index(0) compartibility
                                        }
                                        else
                                        {
                                            int i = 0;
                                            string key = "";
                                            string dline = "";
                                            string rawvalidate = "";
                                            // Reads header lines until the end of the file or
                                            // until three lines have been processed.
                                            while (((aline = sr.ReadLine()) != null) && (i < 3))
                                            {
                                                string asubline = aline;
                                                i++;
                                                // The code uses the part returned by NextString as
                                                // the key and whatever is left in asubline as the
                                                // value.
                                                key = ToolFunctions.NextString(ref asubline, "=");
                                                switch (key)
                                                {
                                                    case CDEVICE:
                                                        dline = asubline;
                                                        break;
                                                    case CRAW:
                                                        rawvalidate = asubline;
                                                        break;
                                                }
                                            };

                                            if (dline == "")
                                            {
                                                m_Bo.ErrorMessage("MsgDataFileLoadError", filename + "|Devicename not found");
                                            }
                                            else if (dline != m_Bo.DTMModule.DtmDeviceName)
                                            {
                                                m_Bo.ErrorMessage("MsgDataFileLoadError", filename + "|Devicename " + dline + " invalid");
                                            }
                                            else
                                            {
                                                if (rawvariablename != "" && msgrawvariablemissing != "" && rawvalidatevar != rawvalidate)
                                                {
                                                    reqeustwrongdevice = m_Bo.DTMModule.Dialog.FdtMessageBox(msgrawvariablemissing, MSGBOXTYPE.Question, MSGBOXBTNGROUP.YesNo, MSGBOXBTN.NO) == MSGBOXBTN.YES;
                                                }
                                                else
                                                {
                                                    reqeustwrongdevice = true;
                                                }
                                            }
                                        }

                                        if (reqeustwrongdevice)
                                        {
                                            // Same rewind as the CSV branch; without
                                            // DiscardBufferedData the reader would continue from
                                            // buffered text.
                                            sr.BaseStream.Position = 0;
                                            sr.DiscardBufferedData();
                                            res = true;
                                            while ((aline = sr.ReadLine()) != null)
                                            {
                                                string asubline = aline;
                                                string key = ToolFunctions.NextString(ref asubline, "=");
                                                // Header keys are skipped here for index 0 as well.
                                                if (key != CTIME && key != CDEVICE && key != CRAW)
                                                {
                                                    if (rawvariablename == key || rawvalidatevar == key)
                                                    {
                                                        // Read raw variable
                                                        sbraw.Append(asubline);
                                                        sbraw.Append('\n');
                                                    }
                                                    else
                                                    {
                                                        // Read device variable
                                                        foreach (DataItem di in list)
                                                        {
                                                            if (di.Name == key)
                                                            {
                                                                // Index 0 stores into the default value instead of
                                                                // the current value.
                                                                if (filterindex == 0)
                                                                {
                                                                    di.SetDefaultValue(asubline);  // Old save filter index(0) compartibility
                                                                }
                                                                else
                                                                {
                                                                    di.ValueString = asubline;
                                                                }
                                                                di.HasToBeWritten = false;  // To do not initialize communication
                                                                break;
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                            // Same rule as CSV: assigned only for a given raw name
                                            // and an existing item, again through SetDefaultValue
                                            // for index 0.
                                            if (rawvariablename != "")
                                            {
                                                DataItem rawvar = m_Bo.GetDataItem(rawvariablename);
                                                if (rawvar != null)
                                                {
                                                    if (filterindex == 0)
                                                    {
                                                        rawvar.SetDefaultValue(sbraw.ToString());  // Old save filter index(0) compartibility
                                                    }
                                                    else
                                                    {
                                                        rawvar.ValueString = sbraw.ToString();
                                                    }
                                                    rawvar.HasToBeWritten = false;  // To do not initialize communication
                                                }
                                            }
                                        }
                                    }
                                    break;
                                case 3:  // xml
                                    {
                                        bool reqeustwrongdevice = false;
                                        XmlDocument doc = new XmlDocument();
                                        // A null XmlResolver stops Load from fetching external
                                        // resources such as a referenced DTD.
                                        doc.XmlResolver = null;
                                        // Load reads the whole file at once, so this branch needs
                                        // no rewind. Malformed XML throws, and the catch below
                                        // reports it.
                                        doc.Load(sr as TextReader);
                                        string rawvalidate = "";
                                        // "//DtmData" takes the first DtmData element anywhere in
                                        // the document; if there is none, the import stops with an
                                        // error.
                                        XmlElement docel = doc.SelectSingleNode("//DtmData") as XmlElement;
                                        string dline = "";
                                        if (docel != null)
                                        {
                                            if (docel.HasAttribute("device"))
                                            {
                                                dline = docel.GetAttribute("device");
                                            }
                                            if (docel.HasAttribute("raw"))
                                            {
                                                rawvalidate = docel.GetAttribute("raw");
                                            }

                                            // An absent "device" attribute leaves dline empty and
                                            // is reported like an empty one.
                                            if (dline == "")
                                            {
                                                reqeustwrongdevice = false;
                                                m_Bo.ErrorMessage("MsgDataFileLoadError", filename + "|Devicename not found");
                                            }
                                            else if (dline != m_Bo.DTMModule.DtmDeviceName)
                                            {
                                                reqeustwrongdevice = false;
                                                m_Bo.ErrorMessage("MsgDataFileLoadError", filename + "|Devicename " + dline + " invalid");
                                            }
                                            else
                                            {
                                                if (rawvariablename != "" && msgrawvariablemissing != "" && rawvalidatevar != rawvalidate)
                                                {
                                                    reqeustwrongdevice = m_Bo.DTMModule.Dialog.FdtMessageBox(msgrawvariablemissing, MSGBOXTYPE.Question, MSGBOXBTNGROUP.YesNo, MSGBOXBTN.NO) == MSGBOXBTN.YES;
                                                }
                                                else
                                                {
                                                    reqeustwrongdevice = true;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            reqeustwrongdevice = false;
                                            m_Bo.ErrorMessage("MsgDataFileLoadError", filename + "|Rootelement DtmData not found");
                                        }

                                        if (reqeustwrongdevice)
                                        {
                                            res = true;
                                            // Only Item elements directly under a DtmData element
                                            // are read, and Items without a name attribute are
                                            // skipped.
                                            var nodes2 = doc.SelectNodes("//DtmData/Item");
                                            if (nodes2 != null)
                                            {
                                                foreach (XmlElement subnode in nodes2)
                                                {
                                                    if (subnode.HasAttribute("name"))
                                                    {
                                                        string key = subnode.GetAttribute("name");
                                                        if (rawvariablename == key || rawvalidatevar == key)
                                                        {
                                                            // Read raw variable
                                                            sbraw.Append(subnode.InnerText);
                                                            sbraw.Append('\n');
                                                        }
                                                        else
                                                        {
                                                            foreach (DataItem di in list)
                                                            {
                                                                if (di.Name == key)
                                                                {
                                                                    // XML import sets ExportValueString, matching what
                                                                    // export wrote, whereas the CSV and text imports set
                                                                    // ValueString.
                                                                    di.ExportValueString = subnode.InnerText;
                                                                    di.HasToBeWritten = false;  // To do not initialize communication
                                                                    break;
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                            if (rawvariablename != "")
                                            {
                                                DataItem rawvar = m_Bo.GetDataItem(rawvariablename);
                                                if (rawvar != null)
                                                {
                                                    // The raw value is also set through
                                                    // ExportValueString, with '\n' after every piece.
                                                    rawvar.ExportValueString = sbraw.ToString();
                                                    rawvar.HasToBeWritten = false;  // To do not initialize communication
                                                }
                                            }
                                        }
                                    }
                                    break;
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    // Any exception while reading, such as an unreadable file or malformed XML, is
                    // shown to the user with the file name, and false is returned.
                    res = false;
                    m_Bo.ErrorMessage("MsgDataFileLoadError", filename + "|" + e.Message);
                }
                Tracer.TraceOut();

            }
            catch (Exception ex)
            {
                // The outer catch only traces; no message is shown.
                Tracer.Exception(TRACE_MODULE.MOD_GENERIC, ex);
            }

            return res;
        }


        /// <summary>
        /// Import the defaultvalue file of a deviceactivation.
        /// </summary>
        /// <param name="filename">Filename.</param>
        /// <param name="defvaluelist">List of default strings.</param>
        /// <returns>Result.</returns>
        internal bool ImportFromFile(string filename, Dictionary<string, string> defvaluelist)
        {
            // Fills defvaluelist from name=value lines; there is no device check and no item list
            // involved.
            bool res = false;
            try
            {
                Tracer.TraceIn();
                res = System.IO.File.Exists(filename);
                if (res)
                {
                    // Read variable and raw data
                    string aline;
                    res = false;

                    using (StreamReader sr = new StreamReader(filename))
                    {
                        while ((aline = sr.ReadLine()) != null)
                        {
                            string asubline = aline;
                            string key = ToolFunctions.NextString(ref asubline, "=");
                            // Only #TIME# and #DEVICE# are skipped, so a #RAW# line is stored like
                            // any other. Repeated keys, such as the lines of a raw variable,
                            // overwrite each other, so only the last value is kept.
                            if (key != CTIME && key != CDEVICE)
                            {
                                // The indexer adds a new key or replaces an existing one; entries
                                // already in the dictionary whose keys are not in the file are
                                // kept.
                                defvaluelist[key] = asubline;
                            }
                        }
                    }
                    // True after the whole file has been read; an empty file also gives true, with
                    // no entries added.
                    res = true;
                }
                Tracer.TraceOut();
            }
            catch (Exception ex)
            {
                // Exceptions are traced and res, reset to false before reading, stays false.
                Tracer.Exception(TRACE_MODULE.MOD_GENERIC, ex);
            }
            return res;
        }


        /// <summary>
        /// CSV separator
        /// </summary>
        public string CSVSeparator
        {
            // Used both to write CSV and to split CSV on import, so a file must be imported with
            // the separator it was exported with.
            get
            {
                return m_CSVSeparator;
            }
            set
            {
                m_CSVSeparator = value;
            }
        }
        /// <summary>
        /// Last exception in export.
        /// </summary>
        public Exception LastWriteException
        {
            // Set only by the file-name export, for failures during the write; it is null after a
            // successful export and is not changed by import.
            get
            {
                return m_LastExportException;
            }
        }
    }
}
