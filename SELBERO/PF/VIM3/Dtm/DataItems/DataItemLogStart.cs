/*
 * Button-style item that starts trend logging to a CSV file chosen by the user. It does nothing
 * while logging is already active. After a file is chosen, it stores the name, clears VarTrendData
 * and exports to the file, then appends a column header line. Only after the header is written
 * does it set VarLogActive to 1. Export failures and header write failures are reported in
 * separate error messages.
 */
using System;
using SELBERO.DTM.BusinessObject;
using SELBERO.DTM.DataItems;
using CWGenericBase;
using System.Windows.Forms;
using SELBERO.DTM.General;

namespace SELBERO.PF.VIM3.Dtm.DataItems
{
    class DataItemLogStart : DataItem<int>
    {
        private DtmBo m_Bo;

        public DataItemLogStart(Enum variable, DtmBo bo)
            : base(variable, 0, false)
        {
            this.ReadOnlyOffline = enumReadOnlyHandling.ReadOnlyInOfflienMode;
            m_Bo = bo;
        }


        public override void OnUIItemChanged()
        {
            base.OnUIItemChanged();

            DataItem<int> logactive = m_Bo.GetDataItem<int>(VAR.VarLogActive);
            // Start log
            if (logactive.Value == 0)
            {
                String errortext = "";

                // Save file dialog
                String filename = "";
                // The dialog asks before overwriting. The initial file name is empty, and
                // cancelling leaves filename empty.
                using (SaveFileDialog dlg = new SaveFileDialog())
                {
                    dlg.Filter = "CSV Files (*.csv)|*.csv";
                    dlg.FilterIndex = 1;
                    dlg.DefaultExt = "csv";
                    dlg.ValidateNames = true;
                    dlg.RestoreDirectory = true;
                    dlg.FileName = filename;
                    dlg.OverwritePrompt = true;

                    if (dlg.ShowDialog() == DialogResult.OK)
                    {
                        filename = dlg.FileName;
                    }
                }

                // When the dialog is cancelled, nothing is stored or written and no error is
                // shown.
                if (filename != "")
                {
                    // Save name in offline data
                    m_Bo.GetDataItem<String>(VAR.VarLogFilename).Value = filename;

                    // Create header
                    ExportImportDeviceData export = new ExportImportDeviceData(m_Bo);
                    export.CSVSeparator = ";";
                    m_Bo.GetDataItem<string>(VAR.VarTrendData).Value = "";


                    // The file is written first by ExportToFile, with VarTrendData.ToString() as
                    // its third argument; the header is appended only if that succeeds.
                    if (export.ExportToFile(filename, enumExportType.Csv, VAR.VarTrendData.ToString()) == false)
                    {
                        if (export.LastWriteException != null)
                        {
                            errortext = export.LastWriteException.Message;
                        }
                        else
                        {
                            // A single space keeps errortext non-empty when the export fails
                            // without an exception, so the start-error message is still shown.
                            errortext = " ";
                        }
                    }
                    else
                    {
                        try
                        {
                            // Append
                            using (System.IO.FileStream stream = new System.IO.FileStream(filename, System.IO.FileMode.Append, System.IO.FileAccess.Write))
                            {
                                // Each field is quoted and followed by ';', so the line ends with
                                // a separator. The columns are a time stamp, then a value, a scale
                                // and two switch-point columns for each of MDC1 to MDC4, then DSC1
                                // and the process data in hex.
                                String header = "\"Time Stamp\";";
                                header += "\"MDC1 - vRMS\";";
                                header += "\"MDC1 - Scale\";";
                                header += "\"SSC1.1 - vRMS\";";
                                header += "\"SSC1.2 - vRMS\";";
                                header += "\"MDC2 - aRMS\";";
                                header += "\"MDC2 - Scale\";";
                                header += "\"SSC2.1 - aRMS\";";
                                header += "\"SSC2.2 - aRMS\";";
                                header += "\"MDC3 - aPeak\";";
                                header += "\"MDC3 - Scale\";";
                                header += "\"SSC3.1 - aPeak\";";
                                header += "\"SSC3.2 - aPeak\";";
                                header += "\"MDC4 - Temperature\";";
                                header += "\"MDC4 - Scale\";";
                                header += "\"SSC4.1 - Temperature\";";
                                header += "\"SSC4.2 - Temperature\";";
                                header += "\"DSC1 - Maintenance Warning\";";
                                header += "\"Processdata (HEX)\";";
                                using (System.IO.StreamWriter sw = new System.IO.StreamWriter(stream))
                                {
                                    // The first field is the literal name of the VarTrendDataTitle
                                    // enum member, ahead of the 19 column titles.
                                    sw.WriteLine("\"" + VAR.VarTrendDataTitle.ToString() + "\";" + header);
                                }
                            }

                            // Set only after the header is written. A write exception leaves
                            // logging inactive and reports MsgLogWriteError instead.
                            logactive.Value = 1;
                        }
                        catch (Exception exc)
                        {
                            ToolFunctions.ShowErrorMessage(m_Bo.DTMModule, VAR.MsgLogWriteError.ToString(), exc.Message);
                        }

                    }
                }

                if (errortext != "")
                {
                    ToolFunctions.ShowErrorMessage(m_Bo.DTMModule, VAR.MsgLogStartError.ToString(), errortext);
                }
            }

        }

    }
}
