/*
 * Runs the DTM online against IoLinkMaster from Stubs, the way a frame does: start, GoOnline, wait
 * until the progress block of the initial upload ends, then act through FDT interfaces or through
 * the business object's GUI writes. Device records are read and written on the master by IO-Link
 * index as byte arrays, converted with the Hex helper, so tests preset or inspect the device
 * directly. Until and WaitProgressEnd poll every 20 ms and fail after Timeout. Assertions check
 * the callbacks the TestFrame recorded and the OFFLINE and ONLINE datasets.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using CWBaseDefinitions;
using Jigfdt.Fdt100;
using SELBERO.PF.VIM3.Dtm;
using SELBERO.PF.VIM3.UI.Container;
using Stubs;
using Xunit;
using static PFVim3Dtm.Tests.Fdt;

namespace PFVim3Dtm.Tests
{
    /// <summary>The DTM online with the IO-Link master stand-in and its VIM3, driven the way a frame does.</summary>
    public class OnlineTests
    {
        /// <summary>
        /// Milliseconds that every poll and WaitFor allows before failing.
        /// </summary>
        const int Timeout = 5000;

        #region frame steps

        /// <summary>Start, GoOnline and wait until the initial upload has ended.</summary>
        static DtmMain Online(TestFrame frame, IoLinkMaster master)
        {
            var dtm = Start(frame, master);
            Assert.True(((IDtmOnline)dtm).GoOnline());
            // GoOnline returns before the upload is done; waiting for its progress end makes the
            // online values readable.
            WaitProgressEnd(frame, "Initial upload");
            Assert.Equal(FDT_STATE.ONLINE, dtm.CurrentState);
            return dtm;
        }

        static void Until(Func<bool> condition, string what)
        {
            // The deadline is fixed once, so a slow condition can't stretch the wait.
            var until = DateTime.UtcNow.AddMilliseconds(Timeout);
            while (!condition())
            {
                Assert.True(DateTime.UtcNow < until, "timed out waiting for " + what);
                Thread.Sleep(20);
            }
        }

        /// <summary>Waits for the count-th OnProgress(title, …, show=false): the block with that label has ended.</summary>
        static void WaitProgressEnd(TestFrame frame, string title, int count = 1) =>
            Until(() => frame.Of("OnProgress").Count(p => p[1] == title && p[3] == "False") >= count, title + " to end");

        static int Id(DtmMain dtm, string name)
        {
            // Ids are looked up in OFFLINE and also used for ONLINE, so both datasets are assumed
            // to share the same ids.
            int id = dtm.BOModule.GetIdByName(DATASET.OFFLINE, name);
            // An unknown name fails with the name as its message instead of passing 0 on.
            Assert.True(id > 0, name);
            return id;
        }

        static object Offline(DtmMain dtm, string name) => dtm.BOModule.GetObject(DATASET.OFFLINE, Id(dtm, name)).Value;

        static object Online(DtmMain dtm, string name) => dtm.BOModule.GetObject(DATASET.ONLINE, Id(dtm, name)).Value;

        /// <summary>What a display's edit or button does: the business object's WriteGUIValue of its variable (a button writes 1).</summary>
        static void Write(DtmMain dtm, string name, object value) =>
            Assert.True(dtm.BOModule.WriteGUIValue(DATASET.OFFLINE, Id(dtm, name), value));

        #endregion

        [Fact]
        public void ConnectChecksTheIdentityAndFillsTheOnlineValuesFromTheDevice()
        {
            var frame = new TestFrame();
            var master = new IoLinkMaster();
            master[0x15] = System.Text.Encoding.UTF8.GetBytes("87654321");       // serial number
            master[0x4A] = Hex("000000960000012C");                             // MDC3 switch 2: SP1 1.50 g, SP2 3.00 g
            var dtm = Online(frame, master);
            Assert.Equal(new[] { "VIM3_1", "True" }, frame.Of("OnOnlineStateChanged").Single());
            Assert.Empty(frame.Of("OnErrorMessage"));
            Assert.Equal("87654321", Online(dtm, "VarDeviceSerial"));
            Assert.Equal(1, Convert.ToInt32(Online(dtm, "VarIOLinkVendorId")));
            // The parameterless master reports vendor 1 and device 0x100705, the identity the DTM
            // accepts.
            Assert.Equal(0x100705, Convert.ToInt32(Online(dtm, "VarIOLinkDeviceId")));
            // 0x96 is 150 and 0x12C is 300; divided by 100 they give 1.50 and 3.00.
            Assert.Equal(1.5, Convert.ToDouble(Online(dtm, "VarSwitchPoint32SP1")), 3);
            Assert.Equal(3.0, Convert.ToDouble(Online(dtm, "VarSwitchPoint32SP2")), 3);
            Assert.Equal("4321h", Online(dtm, "VarOperatingHours"));
            Assert.Equal(0.0, Convert.ToDouble(Offline(dtm, "VarSwitchPoint32SP1")), 3);   // the DTM's own value stays
        }

        [Fact]
        public void AnEditWhileOnlineIsWrittenToTheDevice()
        {
            var frame = new TestFrame();
            var master = new IoLinkMaster();
            var dtm = Online(frame, master);
            // 0.75 times 100 is 75, or 0x4B, in the second four bytes (SP2) of the record, while
            // SP1 stays zero.
            Write(dtm, "VarSwitchPoint21SP2", 0.75);
            Until(() => Hex(master[0x44]) == "000000000000004B", "the device's SP2 of MDC2 switch 1");
            Assert.Empty(frame.Of("OnErrorMessage"));
        }

        [Fact]
        public void ProcessDataIsReadCyclicallyWhileAUiIsOpen()
        {
            var frame = new TestFrame();
            var master = new IoLinkMaster();
            master[0x41] = Hex("000100000000");      // MDC1 switch 1: high-active, on above SP1 (0.00 mm/s)
            master[0x43] = Hex("000100000000");      // MDC1 switch 2: high-active, on above SP1 …
            master[0x42] = Hex("0000271000000000");  // … of 100.00 mm/s
            master[0x4D] = Hex("010100000000");      // MDC4 switch 1: low-active, on above SP1 …
            master[0x4C] = Hex("000000C800000000");  // … of 200 °C
            var dtm = Online(frame, master);
            Thread.Sleep(600);                       // three cycles without a UI: nothing read
            Assert.Equal("-/-", Online(dtm, "VarMDC1OnlineValue"));
            var form = new Form();
            var ui = new ctrlConfiguration();
            form.Controls.Add(ui);
            form.Show();
            // Opening the configuration UI, function 100, starts the cyclic process data reads.
            Assert.True(((IDtmActiveXControl)ui).Init("ui1", "<FDT xmlns=\"x-schema:DTMFunctionCallSchema.xml\" xmlns:func=\"x-schema:DTMFunctionsSchema.xml\"><FDTFunctionCall func:functionId=\"100\"/></FDT>", dtm));
            try
            {
                Until(() => (string)Online(dtm, "VarTrendData") != "", "a first cycle");    // set after all values
                string v = (string)Online(dtm, "VarMDC1OnlineValue");
                Assert.Matches(@"^[0-9]+\.[0-9]{2}mm/s$", v);
                // The reading changes from cycle to cycle, so only its format and range are
                // checked.
                Assert.InRange(double.Parse(v.Replace("mm/s", ""), System.Globalization.CultureInfo.InvariantCulture), 0.5, 2.5);
                Assert.Matches("^3[2-8]°C$", (string)Online(dtm, "VarMDC4OnlineValue"));
                // MDC1's reading, 0.5 to 2.5 mm/s, is above switch 1's SP1 of 0.00 but below
                // switch 2's 100.00, giving 1 and 0. MDC4's 32 to 38 °C is not above 200 °C, and
                // the switch is low-active, so it reads 1.
                Assert.Equal(1, Convert.ToInt32(Online(dtm, "VarSwitchState11")));
                Assert.Equal(0, Convert.ToInt32(Online(dtm, "VarSwitchState12")));
                Assert.Equal(1, Convert.ToInt32(Online(dtm, "VarSwitchState41")));
                var trend = Online(dtm, "VarTrendData");
                // A changed trend value proves the reading repeats and didn't stop after one
                // cycle.
                Until(() => !Equals(Online(dtm, "VarTrendData"), trend), "the next cycle");
            }
            finally
            {
                ((IDtmActiveXControl)ui).PrepareToRelease();
                // Runs even after a failed assertion, so the control is released and the form
                // closed.
                form.Close();
            }
        }

        [Fact]
        public void DifferingValuesAfterConnectAskTheFrameToOpenFunction500()
        {
            var frame = new TestFrame();
            var master = new IoLinkMaster();
            // The record's SP1 and SP2 differ from the DTM's own values, which triggers the
            // compare request.
            master[0x40] = Hex("000000960000012C");
            var dtm = Online(frame, master);
            var call = frame.WaitFor("OpenDialogActiveXControlRequest", 1, Timeout).Single();
            Assert.Equal("VIM3_1", call[0]);
            var doc = new XmlDocument();
            doc.LoadXml(call[1]);
            // 500 is the compare dialog that GetFunctions lists as not visible.
            Assert.Equal("500", doc.SelectSingleNode("//@*[local-name()='functionId']").Value);
        }

        [Fact]
        public void DisconnectGoesOfflineAndClearsTheOnlineValues()
        {
            var frame = new TestFrame();
            var master = new IoLinkMaster();
            master[0x15] = System.Text.Encoding.UTF8.GetBytes("87654321");
            var dtm = Online(frame, master);
            Assert.Equal("87654321", Online(dtm, "VarDeviceSerial"));
            Assert.True(((IDtm)dtm).PrepareToReleaseCommunication());
            // The release callback comes asynchronously, after the disconnect.
            frame.WaitFor("OnPreparedToReleaseCommunication", 1, Timeout);
            Assert.Equal(new[] { "VIM3_1", "False" }, frame.Of("OnOnlineStateChanged").Last());
            Assert.Equal("", dtm.CommModule.CommunicationReference);
            Assert.True(((IDtm)dtm).ReleaseCommunication());
            // The online values must have been cleared by going offline.
            Assert.NotEqual("87654321", Online(dtm, "VarDeviceSerial"));
        }
            // ---- the rules, branches and error paths these jobs rest on ----

        [Theory]
        [InlineData(0x0002, 0x100705, "Vendor ID2(2) invalid")]
        [InlineData(0x0001, 0x100706, "Device ID3(6) invalid")]
        public void AWrongDeviceIsRefusedWithItsMessageAndDisconnected(int vendorId, int deviceId, string reason)
        {
            var frame = new TestFrame();
            // This master reports the given identity; one of the two ids differs from VIM3's.
            var master = new IoLinkMaster((ushort)vendorId, (uint)deviceId);
            var dtm = Start(frame, master);
            Assert.True(((IDtmOnline)dtm).GoOnline());
            var error = frame.WaitFor("OnErrorMessage", 1, Timeout).Single();
            Assert.Equal(new[] { "VIM3_1", "The connected device is not a VIM3: " + reason }, error);
            // The disconnect after refusing the device is asynchronous, so the state is polled.
            Until(() => dtm.CurrentState == FDT_STATE.OFFLINE, "offline");
            Assert.Equal("", dtm.CommModule.CommunicationReference);
            Assert.Empty(frame.Of("OnOnlineStateChanged"));
            // The device was refused before connecting: no online state change, and no upload was
            // begun.
            Assert.DoesNotContain(frame.Of("OnProgress"), p => p[1] == "Initial upload");
        }

        /// <summary>A master that answers the DTM's connect request as one of another protocol.</summary>
        class RefusingMaster : IFdtCommunication
        {
            /// <summary>
            /// Passes every call through to a default IoLinkMaster, except that ConnectRequest
            /// names a different protocol id.
            /// </summary>
            readonly IoLinkMaster m_Master = new IoLinkMaster();
            public string GetSupportedProtocols() => m_Master.GetSupportedProtocols();
            public bool ConnectRequest(IFdtCommunicationEvents callback, string invokeId, string protocolId, string fdtXml) =>
                m_Master.ConnectRequest(callback, invokeId, "another protocol", fdtXml);
            public bool DisconnectRequest(string invokeId, string fdtXml) => m_Master.DisconnectRequest(invokeId, fdtXml);
            public bool TransactionRequest(string invokeId, string fdtXml) => m_Master.TransactionRequest(invokeId, fdtXml);
        }

        [Fact]
        public void ARefusedConnectionShowsItsMessage()
        {
            var frame = new TestFrame();
            var dtm = Start(frame, new RefusingMaster());
            ((IDtmOnline)dtm).GoOnline();
            Assert.Equal(new[] { "VIM3_1", "The connection to the device failed." }, frame.WaitFor("OnErrorMessage", 1, Timeout).Single());
            Assert.Empty(frame.Of("OnOnlineStateChanged"));
        }

        [Fact]
        public void ADeviceRefusingAWriteFailsTheDownloadWithItsIoLinkError()
        {
            var frame = new TestFrame();
            var master = new IoLinkMaster();
            var dtm = Online(frame, master);
            master[0x73] = Hex("0000");                 // a 2-byte record: the 4 bytes of a-RMS overrun it
            Write(dtm, "ButtonDownload", 1);
            // The error callback comes after the Download progress block ends.
            WaitProgressEnd(frame, "Download");
            // Index 115 is the record 0x73 in decimal.
            Assert.Equal(new[] { "VIM3_1", "Download errors:\nIoLink Index: 115: ErrorCode: 128 AdditionalCode: 51" },
                frame.WaitFor("OnErrorMessage", 1, Timeout).Single());
        }

        [Fact]
        public void AnIndexTheDeviceDoesNotHoldFailsTheUploadWithItsIoLinkError()
        {
            var frame = new TestFrame();
            var master = new IoLinkMaster();
            var dtm = Online(frame, master);
            // Setting a record to null removes it from the device.
            master[0x60] = null;                        // the device no longer holds the signal filter
            Write(dtm, "ButtonUpload", 1);
            WaitProgressEnd(frame, "Upload");
            // Index 96 is 0x60.
            Assert.Equal(new[] { "VIM3_1", "Upload errors:\nIoLink Index: 96: ErrorCode: 128 AdditionalCode: 17" },
                frame.WaitFor("OnErrorMessage", 1, Timeout).Single());
        }

        [Theory]
        [InlineData("VarSwitchPoint11SP1", 0.57, 0x40, "00000039")]              // u32 ×100, subindex 1 of two
        [InlineData("VarIQFunctionVRMS", 20.07, 0x72, "000007D7")]              // u32 ×100, the whole record
        [InlineData("VarIQFunctionTemperatureSP1", -45, 0x75, "FFFFFFD3")]     // signed i32 ×1
        [InlineData("VarMDC1OverrunThreshold", 12.34, 0xD0, "000004D2")]       // u32 ×100 of a three-field record
        [InlineData("VarSwitchPoint11SP1", 0.53, 0x40, "00000035")]              // 0.53f × 100 is 52.99999: rounded, not cut
        [InlineData("VarIQFunctionVRMS", 1.05, 0x72, "00000069")]
        [InlineData("VarMDC1OverrunThreshold", 2.35, 0xD0, "000000EB")]
        public void AValueIsScaledOnTheWayToTheDeviceAndBack(string name, double value, int index, string bytes)
        {
            var frame = new TestFrame();
            var master = new IoLinkMaster();
            var dtm = Online(frame, master);
            Write(dtm, name, value);
            // StartsWith, because the value fills only the leading bytes and the record may hold
            // further fields. For example, 0.53 becomes 53, or 0x35, by rounding.
            Until(() => Hex(master[index]).StartsWith(bytes), "the device's record " + index);
            Write(dtm, name, 0);                        // the DTM forgets it …
            Until(() => !Hex(master[index]).StartsWith(bytes), "the device's record " + index + " cleared");
            // Puts the value's bytes back in front of whatever the record now holds, so an upload
            // has to restore it.
            master[index] = Hex(bytes + Hex(master[index]).Substring(bytes.Length));
            Write(dtm, "ButtonUpload", 1);              // … and gets it back from the device
            WaitProgressEnd(frame, "Upload");
            // Compared to four decimals, because the value passes through scaling and a float.
            Assert.Equal(value, Convert.ToDouble(Offline(dtm, name)), 4);
        }

        [Fact]
        public void TheFrameUploadsAndDownloadsThroughIDtmOnlineParameter()
        {
            var frame = new TestFrame();
            var master = new IoLinkMaster();
            var dtm = Online(frame, master);
            master[0x60] = Hex("02");
            // The frame's upload takes the device's 02 into the OFFLINE dataset.
            Assert.True(((IDtmOnlineParameter)dtm).UploadRequest("up1", ""));
            Assert.Equal(new[] { "VIM3_1", "True" }, frame.WaitFor("OnUploadFinished", 1, Timeout).Single());
            Assert.Equal(2, Convert.ToInt32(Offline(dtm, "VarSignalFilter")));
            // The device is changed so that the download's effect is visible.
            master[0x60] = Hex("05");
            Assert.True(((IDtmOnlineParameter)dtm).DownloadRequest("down1", ""));
            Assert.Equal(new[] { "VIM3_1", "True" }, frame.WaitFor("OnDownloadFinished", 1, Timeout).Single());
            // The download wrote the DTM's value 02 back over the device's 05.
            Assert.Equal("02", Hex(master[0x60]));
        }

        [Fact]
        public void NoDialogOpensWhenTheValuesAgreeOrTheFrameForbidsPrivateDialogs()
        {
            var agree = new TestFrame();
            // A default master agrees with the DTM's values, so no request is expected.
            Online(agree, new IoLinkMaster());
            var forbids = new TestFrame();
            var master = new IoLinkMaster();
            master[0x40] = Hex("000000960000012C");
            var dtm = Start(forbids, master);
            // Private dialogs are disabled before going online, so the differing record in 0x40
            // must not open function 500.
            Assert.True(((IDtm)dtm).PrivateDialogEnabled(false));
            Assert.True(((IDtmOnline)dtm).GoOnline());
            WaitProgressEnd(forbids, "Initial upload");
            Thread.Sleep(500);                          // the dialog would be asked for 200 ms after the upload
            Assert.Empty(agree.Of("OpenDialogActiveXControlRequest"));
            Assert.Empty(forbids.Of("OpenDialogActiveXControlRequest"));
        }

        [Fact]
        public void AConfirmationAnsweredNoSendsNoCommand()
        {
            var frame = new TestFrame();
            var master = new IoLinkMaster();
            var dtm = Online(frame, master);
            // User answers the confirmation box with No; Boxes records the boxes shown, one here.
            using (var user = new User(DialogResult.No))
            {
                Write(dtm, "ButtonMaintenanceReset", 1);
                Assert.Single(user.Boxes);
            }
            // The refresh uploads after any reset command, so the record shows whether a reset
            // reached the device.
            Write(dtm, "ButtonMaintenanceRefresh", 1);  // sent after the reset would have been
            WaitProgressEnd(frame, "Upload");
            // The record still holds the device's bytes, as no reset command was written.
            Assert.Equal("0000000C0003", Hex(master[0xD8]));
            Assert.Equal("12h", Online(dtm, "VarMDC1OverrunTime"));
        }
    }
}
