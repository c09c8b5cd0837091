/*
 * Decodes a 16-byte process-data frame into four measured channels with their switch states,
 * publishes them to online data items, and can append each frame to a log file. SetCmdData walks
 * four 4-byte blocks, each made of a 16-bit value, a detail byte and a switch byte. It builds a
 * pipe-separated trend string, a " / " joined status text, and a list of raw and decoded fields
 * for the log. Logging runs only while the log-active item is non-zero. Writes and the running
 * count are guarded by m_LockObject, and the count and status are reset whenever the log-active
 * item changes offline.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using System.Runtime.InteropServices;
using System.IO;

using SELBERO.DTM.General;
using SELBERO.DTM.BusinessObject;
using SELBERO.DTM.DataItems;
using CWGenericBase;

using SELBERO.PROTOCOL.IOLINK.Cmds;
using SELBERO.PROTOCOL.IOLINK.Communication;
using SELBERO.PROTOCOL.IOLINK.CommonTypes;
using SELBERO.PROTOCOL.IOLINK.IOLinkDevices;

namespace SELBERO.PF.VIM3.Dtm.Cmds
{
    [ComVisible(false)]
    public class IoLinkCmdProcessData : IoLinkBaseCmd
    {
        /// <summary>
        /// Log-active flag: non-zero enables logging, and it is set to 0 after a failed write.
        /// </summary>
        private DataItem<int> m_ItemState;
        /// <summary>
        /// Path of the file each logged frame is appended to.
        /// </summary>
        private DataItem<string> m_ItemFile;
        /// <summary>
        /// Status text reporting how many lines have been saved.
        /// </summary>
        private DataItem<string> m_ItemLogState;
        /// <summary>
        /// Guards the flag check, the file append and the counter together.
        /// </summary>
        private object m_LockObject = new object();
        /// <summary>
        /// Lines written since the last reset in ItemState_OfflineItemChanged.
        /// </summary>
        private ulong m_LogCount;
        public IoLinkCmdProcessData(BaseBo bo, enumIOLinkDirection direction)
            : base(bo, direction, (int)VAR.Invalid)
        {
            m_ItemState = GetDataItem<int>(VAR.VarLogActive);
            // Toggling the flag offline restarts the count and clears the status text.
            m_ItemState.OfflineItemChanged += ItemState_OfflineItemChanged;
            m_ItemFile = GetDataItem<string>(VAR.VarLogFilename);
            m_ItemLogState = GetDataItem<string>(VAR.VarLogState);
        }

        protected override bool SetCmdData(byte iolinksubindex, byte[] response)
        {
            bool br = false;

            // A null response or one shorter than 16 bytes is rejected with false, and no item is
            // updated.
            if ((response != null) && (response.Length >= 16))
            {
                StringBuilder item = new StringBuilder();
                DateTime now = DateTime.Now;
                string distancetext = "";
                string distancetextitem = "";
                string distancevalueitem = "";
                List<string> logdata = new List<string>();
                // The same invariant-culture timestamp starts both the trend string and the log
                // list.
                item.Append(now.ToString("yyyy/MM/dd HH:mm:ss.fff", System.Globalization.CultureInfo.InvariantCulture));

                logdata.Add(now.ToString("yyyy/MM/dd HH:mm:ss.fff", System.Globalization.CultureInfo.InvariantCulture));

                //MDC1
                //01-02 (16Bit MDC1) Oscillation velocity effective value
                double value = (double)ToolFunctions.MakeWord(response[0], response[1]);
                // The log gets the raw word and the display gets it times 0.01; raw 1234 is logged
                // as "1234", trended as 12.34 and shown as "12.34mm/s".
                logdata.Add(value.ToString(System.Globalization.CultureInfo.InvariantCulture.NumberFormat));
                value *= 0.01;
                item.Append("|");
                item.Append(value.ToString(System.Globalization.CultureInfo.InvariantCulture.NumberFormat));
                // The "0.00" format uses the current culture, while the trend string uses the
                // invariant culture.
                distancevalueitem = value.ToString("0.00") + "mm/s";
                GetDataItem<string>(VAR.VarMDC1OnlineValue).ValueOnline = distancevalueitem;
                // The separator is empty before the first value and " / " after, so the text reads
                // like "12.34mm/s / 0.50g / 1.20g / 25°C".
                distancetext = distancetext + distancetextitem + distancevalueitem;
                distancetextitem = " / ";

                //03 (8Bit MDC1) Detailed state of Switch point 1
                logdata.Add(response[2].ToString());
                //Switch point 1
                //0 Switch point 1
                //1 Switch point 2
                byte sp1 = response[3];
                // Bit 0 and bit 1 of the fourth byte are this channel's two switch-point states,
                // each logged and published as 0 or 1.
                logdata.Add(ToolFunctions.GetBit(sp1, 0).ToString());
                GetDataItem<int>(VAR.VarSwitchState11).ValueOnline = ToolFunctions.GetBit(sp1, 0);
                logdata.Add(ToolFunctions.GetBit(sp1, 1).ToString());
                GetDataItem<int>(VAR.VarSwitchState12).ValueOnline = ToolFunctions.GetBit(sp1, 1);

                //MDC2
                //04-05 (16Bit MDC2) Oscillation acceleration effective value
                value = (double)ToolFunctions.MakeWord(response[4], response[5]);
                // Acceleration uses the same 0.01 scaling as channel 1, shown in g.
                logdata.Add(value.ToString(System.Globalization.CultureInfo.InvariantCulture.NumberFormat));
                value *= 0.01;
                item.Append("|");
                item.Append(value.ToString(System.Globalization.CultureInfo.InvariantCulture.NumberFormat));
                distancevalueitem = value.ToString("0.00") + "g";
                GetDataItem<string>(VAR.VarMDC2OnlineValue).ValueOnline = distancevalueitem;
                distancetext = distancetext + distancetextitem + distancevalueitem;
                distancetextitem = " / ";

                //06 (8Bit MDC2) Detailed state of Switch point 2
                logdata.Add(response[6].ToString());
                //Switch point 2
                //0 Switch point 1
                //1 Switch point 2
                byte sp2 = response[7];
                logdata.Add(ToolFunctions.GetBit(sp2, 0).ToString());
                GetDataItem<int>(VAR.VarSwitchState21).ValueOnline = ToolFunctions.GetBit(sp2, 0);
                logdata.Add(ToolFunctions.GetBit(sp2, 1).ToString());
                GetDataItem<int>(VAR.VarSwitchState22).ValueOnline = ToolFunctions.GetBit(sp2, 1);

                //MDC3
                //08-09 (16Bit MDC3) Alternative measured values
                value = (double)ToolFunctions.MakeWord(response[8], response[9]);
                // Channel 3 is also scaled by 0.01 and shown in g.
                logdata.Add(value.ToString(System.Globalization.CultureInfo.InvariantCulture.NumberFormat));
                value *= 0.01;
                item.Append("|");
                item.Append(value.ToString(System.Globalization.CultureInfo.InvariantCulture.NumberFormat));
                distancevalueitem = value.ToString("0.00") + "g";
                GetDataItem<string>(VAR.VarMDC3OnlineValue).ValueOnline = distancevalueitem;
                distancetext = distancetext + distancetextitem + distancevalueitem;
                distancetextitem = " / ";

                //10 (8Bit MDC3) Detailed state of Switch point 3
                logdata.Add(response[10].ToString());
                //Switch point 3
                //0 Switch point 1
                //1 Switch point 2
                byte sp3 = response[11];
                logdata.Add(ToolFunctions.GetBit(sp3, 0).ToString());
                GetDataItem<int>(VAR.VarSwitchState31).ValueOnline = ToolFunctions.GetBit(sp3, 0);
                logdata.Add(ToolFunctions.GetBit(sp3, 1).ToString());
                GetDataItem<int>(VAR.VarSwitchState32).ValueOnline = ToolFunctions.GetBit(sp3, 1);

                //MDC4
                //12-13 (16Bit MDC4) Temperature measured value
                value = (double)ToolFunctions.MakeWord(response[12], response[13]);
                // Temperature is not scaled: raw 25 is trended as 25 and shown as "25°C" using the
                // default number format.
                logdata.Add(value.ToString(System.Globalization.CultureInfo.InvariantCulture.NumberFormat));
                item.Append("|");
                item.Append(value.ToString(System.Globalization.CultureInfo.InvariantCulture.NumberFormat));
                distancevalueitem = value.ToString() + "°C";
                GetDataItem<string>(VAR.VarMDC4OnlineValue).ValueOnline = distancevalueitem;
                distancetext = distancetext + distancetextitem + distancevalueitem;
                distancetextitem = " / ";

                //14 (8Bit MDC4) Detailed state of Switch point 4
                logdata.Add(response[14].ToString());
                //Switch point 4
                //0 Switch point 1
                //1 Switch point 2
                byte sp4 = response[15];
                logdata.Add(ToolFunctions.GetBit(sp4, 0).ToString());
                GetDataItem<int>(VAR.VarSwitchState41).ValueOnline = ToolFunctions.GetBit(sp4, 0);
                logdata.Add(ToolFunctions.GetBit(sp4, 1).ToString());
                GetDataItem<int>(VAR.VarSwitchState42).ValueOnline = ToolFunctions.GetBit(sp4, 1);

                //15 (8Bit) Maintenance status
                logdata.Add(ToolFunctions.GetBit(sp4, 4).ToString());
                GetDataItem<int>(VAR.VarMaintenanceWarning).ValueOnline = ToolFunctions.GetBit(sp4, 4);

                //only analyzer -begin
                //16 & 17 MDC5 state of output 1
                //18 & 19 MDC6 state of output 2
                //20 & 21 MDC7 state of output 3
                //only analyzer -end

                logdata.Add(ToolFunctions.ByteToHexString(response));

                // 趋势图
                GetDataItem<string>(VAR.VarTrendData).ValueOnline = item.ToString();
                // 状态条
                GetDataItem<string>(VAR.VarDistanceText).ValueOnline = distancetext;

                //生成过程数据检测记录
                if (m_ItemState != null)
                {
                    // Only one thread at a time can check the flag, append a line and bump the
                    // count, so lines do not interleave.
                    lock (m_LockObject)
                    {
                        if (m_ItemState.Value != 0)
                        {
                            try
                            {
                                // FileMode.Append creates the file if it is missing and always
                                // writes at its end.
                                using (FileStream fs = new FileStream(m_ItemFile.Value, FileMode.Append, FileAccess.Write))
                                {
                                    string ss = "";
                                    foreach (string s in logdata)
                                    {
                                        // Every field is quoted and prefixed with a semicolon, so
                                        // ["a","b"] becomes ;"a";"b".
                                        ss += (";\"" + s + "\"");
                                    }

                                    using (StreamWriter sw = new StreamWriter(fs))
                                    {
                                        // Each line starts with the quoted name of the
                                        // VarTrendData enum member, followed by the fields.
                                        sw.WriteLine("\"" + VAR.VarTrendData.ToString() + "\"" + ss);
                                    }
                                    // The count only rises after the writer is disposed, so a line
                                    // that fails to write is not counted.
                                    m_LogCount++;
                                    m_ItemLogState.Value = "File <" + m_ItemFile.Value + "> " + m_LogCount.ToString() + " values saved.";
                                }
                            }
                            catch (Exception ee)
                            {
                                // Any I/O error is shown once, and the flag is cleared so later
                                // frames stop trying to write.
                                ToolFunctions.ShowErrorMessage(((CWBaseBusinessObject)Bo).DTMModule, VAR.MsgLogWriteError.ToString(), ee.Message);
                                m_ItemState.Value = 0;
                            }
                        }
                    }
                }
                // The result reports only the parse; a failed log write still returns true.
                br = true;
            }
            return br;
        }

        /// <summary>
        /// Runs when the log-active item changes offline, so each new logging session counts from
        /// zero.
        /// </summary>
        private void ItemState_OfflineItemChanged(SELBERO.DTM.DataItems.DataItem obj)
        {
            this.Tracer.TraceIn();
            m_ItemLogState.Value = "";
            m_LogCount = 0;
            this.Tracer.TraceOut();
        }

    }
}
