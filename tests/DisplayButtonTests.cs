/*
 * Runs the DTM's configuration UI against an IoLinkMaster device object and checks what its
 * buttons do. Each UI test runs inside OnUiThread and uses a Session in this order: Start, then
 * Connect, then Show. It then clicks buttons and polls with Pump until the display text, the
 * master's index bytes, the frame's recorded calls or the answered message-box texts reach the
 * expected state. The save and load tests run without a UI or a connection and only export or
 * import the offline dataset. Load and F1 use reflection to reach non-public members, so the
 * import and the F1 key can run without a file dialog or a real keystroke.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using CWBaseDefinitions;
using Jigfdt.Fdt100;
using SELBERO.BaseUI.GenericControl;
using SELBERO.DTM.BusinessObject;
using SELBERO.PF.BaseUi.UI.Container;
using SELBERO.PF.VIM3.Dtm;
using SELBERO.PF.VIM3.UI.Display;
using Stubs;
using Xunit;
using static PFVim3Dtm.Tests.Fdt;
using static PFVim3Dtm.Tests.Ui;

namespace PFVim3Dtm.Tests
{
    /// <summary>
    /// The buttons of the configuration UI's displays, pressed in the UI the frame
    /// opened, with the IO-Link master stand-in and its VIM3; and the rules these jobs rest on.
    /// </summary>
    public class DisplayButtonTests
    {
        /// <summary>
        /// The DtmData folder next to the DtmMain assembly; the help test builds its expected paths
        /// from it.
        /// </summary>
        static readonly string DataPath = Path.Combine(Path.GetDirectoryName(typeof(DtmMain).Assembly.Location), "DtmData");

        /// <summary>A DTM with its frame and device; the user answers its message boxes (their texts are kept).</summary>
        class Session
        {
            /// <summary>
            /// The test frame records the DTM's calls to it; tests read them with Of and WaitFor.
            /// </summary>
            public readonly TestFrame Frame = new TestFrame();
            public readonly IoLinkMaster Master;
            public readonly DtmMain Dtm;
            public readonly User User;
            /// <summary>
            /// Holds the texts of the message boxes the User answered, in the order they appeared,
            /// so a test can compare the whole sequence.
            /// </summary>
            public ConcurrentQueue<string> Boxes => User.Boxes;
            /// <summary>
            /// Only Show sets this; tests that use the tree buttons or the extended-functions popup
            /// must call Show first.
            /// </summary>
            public ctrlBaseContainerWithTree Ui;

            /// <summary>
            /// The channel defaults to the master itself; a test can pass a wrapping channel and
            /// its inner master, so traffic goes through the wrapper while the test still sets and
            /// reads the master's indices.
            /// </summary>
            public Session(IFdtCommunication channel = null, IoLinkMaster master = null)
            {
                Master = master ?? new IoLinkMaster();
                Dtm = Start(Frame, channel ?? Master);
                // A User is created only on the UI thread, so Boxes can only be used in tests run
                // through OnUiThread.
                if (IsUiThread)
                    DisposeAtEnd(User = new User(DialogResult.Yes));
            }

            /// <summary>Connects and waits until the initial upload has finished.</summary>
            public void Connect()
            {
                // GoOnline must succeed before the wait. Pump then polls until the frame has
                // logged the end of the "Initial upload" progress.
                Assert.True(((IDtmOnline)Dtm).GoOnline());
                Assert.True(Pump(() => Ended("Initial upload")), "initial upload");
            }

            /// <summary>
            /// Counts the OnProgress calls for the block whose fourth field is "False", which marks
            /// that the block finished. With count, a test can wait for a later run of the same
            /// block: after the initial upload, Ended("Upload", 2) needs a second Upload.
            /// </summary>
            public bool Ended(string block, int count = 1) => Frame.Of("OnProgress").Count(p => p[1] == block && p[3] == "False") >= count;

            /// <summary>Opens function 100 as the frame does and shows one of its displays.</summary>
            public Control Show(string display)
            {
                // Builds the same container the frame would. It is docked in a form that is
                // disposed at the end of the test, and closing the form releases the control.
                var ui = new SELBERO.PF.VIM3.UI.Container.ctrlConfiguration { Dock = DockStyle.Fill };
                Ui = ui;
                var form = new Form { Width = 1200, Height = 800 };
                DisposeAtEnd(form);
                form.Controls.Add(ui);
                form.FormClosed += delegate { ((IDtmActiveXControl)ui).PrepareToRelease(); };
                form.Show();
                // Init gets a fresh invoke id and a function call for function 100, and must
                // return true before any display can be shown.
                Assert.True(((IDtmActiveXControl)ui).Init(Guid.NewGuid().ToString(),
                    "<FDT xmlns=\"x-schema:DTMFunctionCallSchema.xml\" xmlns:func=\"x-schema:DTMFunctionsSchema.xml\"><FDTFunctionCall func:functionId=\"100\"/></FDT>", (IDtm)Dtm));
                // The condition never holds, so Pump just processes messages for its whole span of
                // 300. This gives the container time to build its displays before ShowDisplay.
                Pump(() => false, 300);
                Assert.True(ui.ShowDisplay(display), display);
                // Returns the display's control, which Find, Click and Shown search from.
                return ui.GetControl(display);
            }

            /// <summary>
            /// Reads a variable's value from the offline dataset, looked up by name, as the DTM
            /// holds it apart from the device.
            /// </summary>
            public object Offline(string name) => Value(DATASET.OFFLINE, name);

            object Value(DATASET ds, string name) => Dtm.BOModule.GetObject(ds, Dtm.BOModule.GetIdByName(ds, name)).Value;
        }

        /// <summary>The frame's channel to a device that answers every system command (index 2) with an IO-Link error.</summary>
        class RefusingChannel : IFdtCommunication, IFdtCommunicationEvents
        {
            /// <summary>
            /// The channel owns its master, and the test hands the same master to Session, so
            /// device bytes can still be preset and checked.
            /// </summary>
            public readonly IoLinkMaster Master = new IoLinkMaster();
            IFdtCommunicationEvents m_Dtm;
            public string GetSupportedProtocols() => Master.GetSupportedProtocols();
            /// <summary>
            /// Keeps the DTM's callback and gives the master this object instead, so every response
            /// passes through here before it reaches the DTM.
            /// </summary>
            public bool ConnectRequest(IFdtCommunicationEvents callback, string invokeId, string protocolId, string fdtXml) { m_Dtm = callback; return Master.ConnectRequest(this, invokeId, protocolId, fdtXml); }
            public bool DisconnectRequest(string invokeId, string fdtXml) => Master.DisconnectRequest(invokeId, fdtXml);
            public bool TransactionRequest(string invokeId, string fdtXml) => Master.TransactionRequest(invokeId, fdtXml);
            public void OnConnectResponse(string invokeId, string response) => m_Dtm.OnConnectResponse(invokeId, response);
            public void OnDisconnectResponse(string invokeId, string response) => m_Dtm.OnDisconnectResponse(invokeId, response);
            public void OnAbort(string communicationReference) => m_Dtm.OnAbort(communicationReference);
            /// <summary>
            /// Only write responses that contain index="2" get their zero error and additional
            /// codes replaced. Reads, and writes to any other index, reach the DTM unchanged.
            /// </summary>
            public void OnTransactionResponse(string invokeId, string response) => m_Dtm.OnTransactionResponse(invokeId,
                response.Contains("<WriteResponse") && response.Contains(" index=\"2\"") ? response.Replace("errorCode=\"0\" additionalCode=\"0\"", "errorCode=\"128\" additionalCode=\"53\"") : response);
        }

        /// <summary>What the display shows in a label, or in the value box of a variable control.</summary>
        static string Shown(Control display, string name)
        {
            // Finds the named control, then its first txtVar or lblVar child. For a plain label
            // with neither child, its own Text is used.
            var c = Find(display, name);
            return (All(c).FirstOrDefault(v => v.Name == "txtVar" || v.Name == "lblVar") ?? c).Text;
        }

        /// <summary>
        /// Waits until the log exists with at least count lines and returns all of them. On timeout
        /// it returns an empty array, so the caller's Equal fails and shows nothing was opened.
        /// </summary>
        static string[] Opened(string log, int count) =>
            Pump(() => File.Exists(log) && File.ReadAllLines(log).Length >= count) ? File.ReadAllLines(log) : new string[0];

        [Fact]
        public void MaintenanceDisplayShowsTheDeviceReadingsAndItsRefreshButtonReadsThemAgain()
        {
            OnUiThread(() =>
            {
                var s = new Session();
                s.Connect();
                // Set before Show because the display reads this index when it opens; set later,
                // it would only arrive after a refresh.
                s.Master[0xD8] = Hex("000000210007");                 // read when the display opens
                var display = s.Show("DisplaySensorConfigurationMaintenance");
                // Values reach the labels asynchronously through observers, so the test polls. The
                // failure message is the text actually shown.
                Assert.True(Pump(() => Shown(display, "lblMDC1OverrunTimeValue") == "33h"), Shown(display, "lblMDC1OverrunTimeValue"));
                Assert.Equal("7", Shown(display, "lblMDC1OverrunCountValue"));
                Assert.Equal("4321h", Shown(display, "lblTimeSinceMaintenanceResetValue"));
                Assert.True(Pump(() => Shown(display, "lblMDC1Value").EndsWith("mm/s")), Shown(display, "lblMDC1Value"));   // process data
                Assert.Equal("0", Shown(display, "lblMaintenanceWarningValue"));
                // Changed after the display is up, so only the read started by btRefresh can bring
                // these values into the labels.
                s.Master[0xDD] = Hex("00000064");
                s.Master[0xDF] = Hex("0001");
                Click(display, "btRefresh");
                Assert.True(Pump(() => Shown(display, "lblTimeSinceMaintenanceResetValue") == "100h"), Shown(display, "lblTimeSinceMaintenanceResetValue"));
                Assert.True(Pump(() => Shown(display, "lblMDC1TimeAlarmValue") == "1"), "time alarm");
                Assert.True(Pump(() => Shown(display, "lblMaintenanceWarningValue") == "1"), "maintenance warning");
            });
        }

        [Fact]
        public void MaintenanceResetButtonAsksAndTheDisplayShowsTheClearedCounters()
        {
            OnUiThread(() =>
            {
                var s = new Session();
                s.Connect();
                var display = s.Show("DisplaySensorConfigurationMaintenance");
                // Nothing was preset here, so this value comes from the master's own defaults and
                // shows the counter was non-zero before the reset.
                Assert.True(Pump(() => Shown(display, "lblMDC2OverrunTimeValue") == "12h"));
                Click(display, "btMaintenanceReset");
                // The User answers Yes, so the reset goes on after exactly this one question.
                Assert.Equal(new[] { "Reset the maintenance data of the device?" }, s.Boxes);
                Assert.True(Pump(() => Shown(display, "lblMDC2OverrunTimeValue") == "0h"), Shown(display, "lblMDC2OverrunTimeValue"));
                Assert.Equal("0", Shown(display, "lblMDC2OverrunCountValue"));
                Assert.True(Pump(() => Shown(display, "lblTimeSinceMaintenanceResetValue") == "0h"), "time since maintenance");
                // The reset must reach the device too, not only the display.
                Assert.Equal("000000000000", Hex(s.Master[0xD9]));
                Assert.Empty(s.Frame.Of("OnErrorMessage"));
            });
        }

        [Fact]
        public void DiagnosisDisplayReadsTheMonitorsWhenItOpensAndShowsThem()
        {
            OnUiThread(() =>
            {
                var s = new Session();
                s.Connect();
                s.Master[0xE2] = Hex("00000005000350F62A");            // 5 h, 3 times, max 80, min -10, now 42 °C
                // The temperatures and counters must appear without any refresh, read because the
                // display opened.
                var display = s.Show("DisplaySensorDiagnosis");
                Assert.True(Pump(() => Shown(display, "ctrlVarDeviceOperatingTemperature") == "42°C"), Shown(display, "ctrlVarDeviceOperatingTemperature"));
                Assert.Equal("80°C", Shown(display, "ctrlVarDeviceMaxTemperature"));
                Assert.Equal("-10°C", Shown(display, "ctrlVarDeviceMinTemperature"));
                Assert.Equal("57", Shown(display, "ctrlVarDevicePowerCycles"));
                Assert.Equal("4321h", Shown(display, "ctrlVarDeviceOperatingHours"));
                Assert.Equal("0x000000 No event", Shown(display, "ctrlDetailedDeviceStatus1"));
            });
        }

        [Fact]
        public void RestoreFactorySettingsButtonAsksAndReportsTheDevicesSuccess()
        {
            OnUiThread(() =>
            {
                var s = new Session();
                // Preset before Connect so the initial upload reads non-zero bytes; their zeroing
                // then comes only from the factory reset.
                s.Master[0x40] = Hex("000000960000012C");
                s.Connect();
                var display = s.Show("DisplaySensorService");
                Click(display, "btResetToFactoryDefaults");
                // The confirmation and the success report are two separate boxes; the test waits
                // for both.
                Assert.True(Pump(() => s.Boxes.Count >= 2), "the device's answer");
                Assert.Equal(new[] { "Restore the factory settings of the device? All device parameters are reset.",
                    "The factory settings have been restored." }, s.Boxes);
                Assert.Equal("0000000000000000", Hex(s.Master[0x40]));
            });
        }

        [Fact]
        public void ApplicationResetButtonAsksAndUploadsTheDevicesValues()
        {
            OnUiThread(() =>
            {
                var s = new Session();
                // Preset before connecting, so the device holds 4 while the reset button is
                // pressed.
                s.Master[0x60] = Hex("04");
                s.Connect();
                // After connecting, the offline dataset does not hold the device's 4. So the 0
                // checked later can only come from the upload that follows the reset.
                Assert.NotEqual(4, Convert.ToInt32(s.Offline("VarSignalFilter")));
                var display = s.Show("DisplaySensorService");
                Click(display, "btApplicationReset");
                Assert.Equal(new[] { "Reset the device application? The parameters are uploaded from the device afterwards." }, s.Boxes);
                // Ended needs one Upload entry, which cannot be the "Initial upload" entry.
                Assert.True(Pump(() => s.Ended("Upload")), "upload");
                Assert.Equal(0, Convert.ToInt32(s.Offline("VarSignalFilter")));
                Assert.Equal("00", Hex(s.Master[0x60]));
            });
        }

        [Fact]
        public void UploadTreeButtonTakesTheDeviceValuesIntoTheDisplays()
        {
            OnUiThread(() =>
            {
                var s = new Session();
                var request = ((BaseBo)s.Dtm.BOModule).GetDataItem("VarEventWarningMaintenanceRequest");
                // Edited offline before connecting, so the variable is pending a write when the
                // device values are uploaded.
                Assert.True(s.Dtm.BOModule.WriteGUIValue(DATASET.OFFLINE, request.Id, 1));   // edited offline: to be written
                s.Connect();
                var display = s.Show("DisplaySensorConfigurationOutput");   // SSC1.1 deactivated: no SP1 box shown
                // These bytes change after Show, so only the tree button's upload can bring them
                // into the display.
                s.Master[0x40] = Hex("0000009600000000");              // SP1 1.50
                s.Master[0x41] = Hex("000100000000");                  // single point
                s.Master[0x78] = Hex("0001");                          // maintenance request on (bit 0 of index 120)
                // Single requires exactly one tree button bound to ButtonUpload anywhere under the
                // container.
                var upload = All(s.Ui).OfType<SELBERO.PF.BaseUi.UI.Controls.ctrlTreeButton>().Single(b => b.VariableName == "ButtonUpload");
                Click(upload);
                Assert.True(Pump(() => s.Ended("Upload")), "upload");
                var sp1 = Find(Find(Find(display, "ctrlOutput1"), "ctrlOutputConfiguration1"), "ctrlSP1");
                // SP1 is hidden until the uploaded mode makes it visible, so the test waits for
                // both visibility and the value.
                Assert.True(Pump(() => sp1.Visible && Shown(sp1, "ctrlSP1") == "1.5"), Shown(sp1, "ctrlSP1"));
                Assert.False(Find(sp1, "txtVar").InvokeRequired);       // its window belongs to the UI's thread, which paints it
                Assert.False(request.HasToBeWritten);                   // the device's value stands in both datasets
                // The device's 1 must also stand in the online dataset, read by the same id as the
                // offline item.
                Assert.Equal(1, Convert.ToInt32(s.Dtm.BOModule.GetObject(DATASET.ONLINE, request.Id).Value));
            });
        }

        [Fact]
        public void DownloadTreeButtonLeavesTheDtmValuesInTheDevice()
        {
            OnUiThread(() =>
            {
                var s = new Session();
                // Edited offline before connecting, so the download must carry the DTM's 9 into
                // the device.
                Assert.True(s.Dtm.BOModule.WriteGUIValue(DATASET.OFFLINE, s.Dtm.BOModule.GetIdByName(DATASET.OFFLINE, "VarMDC2CountLimit"), 9));   // edited offline
                s.Connect();
                var display = s.Show("DisplaySensorConfigurationMaintenance");
                var download = All(s.Ui).OfType<SELBERO.PF.BaseUi.UI.Controls.ctrlTreeButton>().Single(b => b.VariableName == "ButtonDownload");
                Click(download);
                Assert.True(Pump(() => s.Ended("Download")), "download");
                // The 9 must land at the expected place in the index bytes.
                Assert.Equal("0000000000090000", Hex(s.Master[0xD1]));
                Assert.Empty(s.Frame.Of("OnErrorMessage"));
            });
        }

        [Fact]
        public void SaveDataWritesTheDtmsDeviceVariablesToACsvFile()
        {
            // No connection or UI: the export reads the offline dataset only.
            var s = new Session();
            Assert.True(s.Dtm.BOModule.WriteGUIValue(DATASET.OFFLINE, s.Dtm.BOModule.GetIdByName(DATASET.OFFLINE, "VarSwitchPoint11SP1"), 2.5));
            string file = Path.Combine(Path.GetTempPath(), "vim3save" + Guid.NewGuid().ToString("N") + ".csv");
            Assert.True(new ExportImportDeviceData((BaseBo)s.Dtm.BOModule) { CSVSeparator = ";" }.ExportToFile(file, enumExportType.Csv));
            string[] lines = File.ReadAllLines(file);
            // The first line names the device. Load checks it and refuses files of another device.
            Assert.Equal("\"#DEVICE#\";\"VIM3\"", lines[0]);
            Assert.Contains("\"VarSwitchPoint11SP1\";\"2.5\"", lines);
            // A variable never written is still exported, with its default value.
            Assert.Contains("\"VarIQFunctionTemperatureSP1\";\"-40\"", lines);
        }

        /// <summary>The import the Load button runs once its dialog has a file and a filter index (1 csv, 2 txt, 3 xml).</summary>
        static bool Load(Session s, string file, int filterIndex)
        {
            // Calls the non-public ImportFromFile overload with six parameters, as the Load button
            // does once its dialog closes. Empty strings and an empty array fill the remaining
            // arguments.
            var data = new ExportImportDeviceData((BaseBo)s.Dtm.BOModule) { CSVSeparator = ";" };
            return (bool)typeof(ExportImportDeviceData).GetMethod("ImportFromFile", BindingFlags.NonPublic | BindingFlags.Instance, null,
                new[] { typeof(string), typeof(int), typeof(string), typeof(string), typeof(string), typeof(string[]) }, null)
                .Invoke(data, new object[] { file, filterIndex, "", "", "", new string[0] });
        }

        [Theory]
        [InlineData(enumExportType.Csv, 1)]
        [InlineData(enumExportType.Txt, 2)]
        [InlineData(enumExportType.Xml, 3)]
        public void LoadDataTakesBackWhatSaveDataWrote(enumExportType type, int filterIndex)
        {
            var s = new Session();
            // Writes through the business object into the offline dataset and asserts each write
            // is accepted.
            void Set(string name, object value) => Assert.True(s.Dtm.BOModule.WriteGUIValue(DATASET.OFFLINE, s.Dtm.BOModule.GetIdByName(DATASET.OFFLINE, name), value));
            Set("VarSwitchPoint21SP2", 0.75);
            Set("VarSignalFilter", 3);
            Set("VarApplicationTag", "Pump 7");
            // The file extension is the export type's name in lower case: csv, txt or xml.
            string file = Path.Combine(Path.GetTempPath(), "vim3data" + Guid.NewGuid().ToString("N") + "." + type.ToString().ToLower());
            Assert.True(new ExportImportDeviceData((BaseBo)s.Dtm.BOModule) { CSVSeparator = ";" }.ExportToFile(file, type));
            // Cleared after the export, so the values checked below can only come from the loaded
            // file.
            Set("VarSwitchPoint21SP2", 0.0);
            Set("VarSignalFilter", 0);
            Set("VarApplicationTag", "");
            Assert.True(Load(s, file, filterIndex));
            // Compared to three decimal places, since the number passes through text in the file.
            Assert.Equal(0.75, Convert.ToDouble(s.Offline("VarSwitchPoint21SP2")), 3);
            Assert.Equal(3, Convert.ToInt32(s.Offline("VarSignalFilter")));
            Assert.Equal("Pump 7", s.Offline("VarApplicationTag"));
            Assert.Empty(s.Frame.Of("OnErrorMessage"));
        }

        [Fact]
        public void ACsvFileOfTwoLinesLoads()
        {
            var s = new Session();
            string file = Path.Combine(Path.GetTempPath(), "vim3short" + Guid.NewGuid().ToString("N") + ".csv");
            // Only the device header and one variable: the import needs no other lines.
            File.WriteAllLines(file, new[] { "\"#DEVICE#\";\"VIM3\"", "\"VarSignalFilter\";\"5\"" });
            Assert.True(Load(s, file, 1));
            Assert.Equal(5, Convert.ToInt32(s.Offline("VarSignalFilter")));
            Assert.Empty(s.Frame.Of("OnErrorMessage"));
        }

        [Fact]
        public void AFileOfAnotherDeviceIsRefusedWithItsMessage()
        {
            var s = new Session();
            string file = Path.Combine(Path.GetTempPath(), "vim3other" + Guid.NewGuid().ToString("N") + ".csv");
            // The device name in the header differs, so the whole file is refused.
            File.WriteAllLines(file, new[] { "\"#DEVICE#\";\"VIM2\"", "\"#TIME#\";\"2026-12-18\"", "\"VarSignalFilter\";\"5\"" });
            Assert.False(Load(s, file, 1));
            // The single error message carries the DTM's name and the file path with the reason.
            Assert.Equal(new[] { "VIM3_1", "The file " + file + " could not be loaded: Devicename VIM2 invalid" }, s.Frame.Of("OnErrorMessage").Single());
            // The refused file leaves the value unchanged: nothing from it is applied.
            Assert.Equal(0, Convert.ToInt32(s.Offline("VarSignalFilter")));
        }

        [Fact]
        public void PrintButtonAsksTheFrameToPrintAndTheDocumentationHoldsTheSensorInformation()
        {
            OnUiThread(() =>
            {
                var s = new Session();
                s.Connect();
                var display = s.Show("DisplaySensorInformation");
                // Built directly and bound to the container, instead of being opened from its tree
                // button.
                var functions = new ctrlDisplayExtendedFunctions();              // the popup of the tree button "Extended functions"
                ((SELBERO.BaseUI.IBaseVariableManager)functions).InitializeControl(s.Ui);
                Click(functions, "btPrint");
                // WaitFor blocks until the frame has received OnPrint. Its second field holds the
                // function-call XML the documentation is then asked for.
                var print = s.Frame.WaitFor("OnPrint").Single();
                Assert.Equal("100", Doc(print[1]).SelectSingleNode("//@*[local-name()='functionId']").Value);
                // GetDocumentation is called with the same XML the print request carried.
                var doc = Doc(((IDtmDocumentation)s.Dtm).GetDocumentation(print[1]));
                Assert.Contains("Dordevel+Quadalio", doc.OuterXml);
                // Proves the documentation holds values read from the device, not only static
                // text.
                Assert.Contains("12345678", doc.OuterXml);                      // the serial number the device reported
            });
        }

        /// <summary>The user presses F1 with the focus in the display.</summary>
        static void F1(Control display) => typeof(Control).GetMethod("ProcessKeyPreview", BindingFlags.NonPublic | BindingFlags.Instance)
            .Invoke(display, new object[] { Message.Create(display.Handle, 0x100, (IntPtr)112, IntPtr.Zero) });

        [Fact]
        public void HelpButtonOpensTheHelpFileAndF1TheTopicOfTheDisplay()
        {
            // RecordHelp gives the log whose lines Opened reads, one per help target opened. The
            // expected targets lie under the help/409 folder of DataPath.
            string log = RecordHelp(), help = Path.Combine(DataPath, "help/409");
            OnUiThread(() =>
            {
                var s = new Session();
                var display = (BaseDisplayControl)s.Show("DisplaySensorConfigurationMaintenance");
                // Focus on this variable control, so F1 opens the display's page at that
                // variable's anchor.
                display.ActiveControl = Find(display, "ctrlVarMDC3CountLimit");
                F1(display);
                Assert.True(s.Ui.ShowDisplay("DisplaySensorInformation"));      // no topic of its own: the contents
                F1(s.Ui.GetControl("DisplaySensorInformation"));
                Assert.True(s.Ui.ShowHelp(null));                                // no topic at all: the help file
                var functions = new ctrlDisplayExtendedFunctions();
                ((SELBERO.BaseUI.IBaseVariableManager)functions).InitializeControl(s.Ui);
                Click(functions, "btHelp");
                // Expected in call order: F1 with focus, F1 on a display without a topic,
                // ShowHelp(null), and the btHelp button. The last two both open index.html.
                Assert.Equal(new[] { help + "/html/SensorConfigurationMaintenance.html#VarMDC3CountLimit", help + "/html/Contents.html",
                    Path.Combine(help, "index.html"), Path.Combine(help, "index.html") }, Opened(log, 4));
                // The anchor that F1 opened must exist in the page.
                Assert.Contains("id=\"VarMDC3CountLimit\"", File.ReadAllText(help + "/html/SensorConfigurationMaintenance.html"));
            });
        }

        [Fact]
        public void ACommandTheDeviceRefusesShowsItsFailureMessage()
        {
            OnUiThread(() =>
            {
                var channel = new RefusingChannel();
                // The session gets the wrapper as its channel and the wrapper's own master for the
                // device bytes.
                var s = new Session(channel, channel.Master);
                s.Connect();
                var display = s.Show("DisplaySensorService");
                Click(display, "btMaintenanceReset");
                // The refused system command shows up as an error message through the frame, not
                // as a message box.
                Assert.Equal(new[] { "VIM3_1", "The maintenance reset failed." }, s.Frame.WaitFor("OnErrorMessage").Single());
                Assert.False(s.Ended("Upload"));                               // no reading again after a refused reset
            });
        }
    }
}
