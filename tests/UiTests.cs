/*
 * Drives the DTM's user interfaces the way a frame would and checks what they show and send. A
 * Session starts a DTM with a recording TestFrame and, by default, an IoLinkMaster as the device
 * channel. Open looks up the control class by the ProgId the DTM reports for a function call,
 * hosts it in a Form, and calls Init after Show. Connect goes online and waits for the initial
 * upload to end. Each UI test runs its body through OnUiThread, so that forms belong to one STA
 * thread and are disposed when the body ends, and uses Pump so that posted messages and timers can
 * run between clicks and asserts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using CWBaseDefinitions;
using Jigfdt.Fdt100;
using Microsoft.Win32;
using DevExpress.XtraTab;
using SELBERO.PF.BaseUi.Classes;
using SELBERO.PF.BaseUi.UI.Container;
using SELBERO.PF.BaseUi.UI.Controls;
using SELBERO.PF.BaseUi.UI.Display;
using SELBERO.PF.VIM3.Dtm;
using Stubs;
using Xunit;
using static PFVim3Dtm.Tests.Fdt;
using static PFVim3Dtm.Tests.Ui;

namespace PFVim3Dtm.Tests
{
    /// <summary>The DTM's UIs, opened the way a frame does: the control class of the function's
    /// ProgId hosted in a Form, IDtmActiveXControl.Init after the handle exists, PrepareToRelease on close.</summary>
    public class UiTests
    {
        /// <summary>A started DTM with its frame and device channel, and the UIs opened on it.</summary>
        class Session
        {
            public readonly TestFrame Frame = new TestFrame();
            public readonly IoLinkMaster Master = new IoLinkMaster();
            public DtmMain Dtm;

            /// <summary>
            /// When no channel is given, the DTM talks to this session's Master, so tests can read
            /// back what was written to the device through the Master indexer.
            /// </summary>
            public Session(IFdtCommunication channel = null)
            {
                Dtm = Start(Frame, channel ?? Master);
            }

            /// <summary>Opens the UI of a function as the frame does; returns the control (its Form is FindForm()).</summary>
            public Control Open(string functionCall)
            {
                string progId = ((IDtmActiveXInformation)Dtm).GetActiveXProgId(functionCall);
                // Single throws unless exactly one type in the DTM's assembly carries the reported
                // ProgId, so a missing or duplicated ProgId fails the test here.
                Type type = typeof(DtmMain).Assembly.GetTypes().Single(t => t.GetCustomAttributes(typeof(ProgIdAttribute), false)
                    .Cast<ProgIdAttribute>().Any(a => a.Value == progId));
                var control = (Control)Activator.CreateInstance(type);
                control.Dock = DockStyle.Fill;
                var form = new Form { Width = 1000, Height = 700 };
                DisposeAtEnd(form);
                form.Controls.Add(control);
                // Hooked before Show, so closing the form always ends with PrepareToRelease. The
                // closing test depends on this to stop the UI's cyclic process data reads.
                form.FormClosed += delegate { ((IDtmActiveXControl)control).PrepareToRelease(); };
                form.Show();
                // A new GUID is passed on each opening, so two UIs opened in one session never
                // share this first argument.
                Assert.True(((IDtmActiveXControl)control).Init(Guid.NewGuid().ToString(), functionCall, (IDtm)Dtm));
                // The condition is never true, so this only processes messages for 300 ms and lets
                // the control finish the work Init posted.
                Pump(() => false, 300);
                return control;
            }

            /// <summary>Connects and waits until the initial upload has finished.</summary>
            public void Connect()
            {
                Assert.True(((IDtmOnline)Dtm).GoOnline());
                // Recorded OnProgress arguments are {systemTag, title, percent, show}. p[1] is
                // therefore the title and p[3] the show flag, converted to text, so "False" marks
                // the moment the upload progress is hidden.
                Assert.True(Pump(() => Frame.Of("OnProgress").Any(p => p[1] == "Initial upload" && p[3] == "False")), "initial upload");
                Pump(() => false, 300);
            }

            public object Offline(string name) => Value(DATASET.OFFLINE, name);
            public object Online(string name) => Value(DATASET.ONLINE, name);

            /// <summary>
            /// Names are resolved to ids per dataset, because OFFLINE and ONLINE are looked up
            /// separately. The stored object's Value is returned unconverted.
            /// </summary>
            object Value(DATASET ds, string name)
            {
                var bo = Dtm.BOModule;
                return bo.GetObject(ds, bo.GetIdByName(ds, name)).Value;
            }
        }

        /// <summary>Counts the process data reads the DTM sends to the device.</summary>
        class CountingChannel : IFdtCommunication
        {
            public readonly IoLinkMaster Master = new IoLinkMaster();
            /// <summary>
            /// This field is written from whichever thread sends transactions and read by the test
            /// thread, hence the Interlocked increment.
            /// </summary>
            public int ProcessDataReads;
            public bool ConnectRequest(IFdtCommunicationEvents callback, string invokeId, string protocolId, string fdtXml) => Master.ConnectRequest(callback, invokeId, protocolId, fdtXml);
            public bool DisconnectRequest(string invokeId, string fdtXml) => Master.DisconnectRequest(invokeId, fdtXml);
            public string GetSupportedProtocols() => Master.GetSupportedProtocols();
            /// <summary>
            /// Every request is still passed on to the Master, so counting does not change what the
            /// DTM sees.
            /// </summary>
            public bool TransactionRequest(string invokeId, string fdtXml)
            {
                if (fdtXml.Contains("ReadProcessDataRequest"))
                    Interlocked.Increment(ref ProcessDataReads);
                return Master.TransactionRequest(invokeId, fdtXml);
            }
        }

        /// <summary>
        /// Function id 100 is the one every test here uses to open the configuration UI with its
        /// tree.
        /// </summary>
        static string FunctionCall(int id) =>
            "<FDT xmlns=\"x-schema:DTMFunctionCallSchema.xml\" xmlns:func=\"x-schema:DTMFunctionsSchema.xml\"><FDTFunctionCall func:functionId=\"" + id + "\"/></FDT>";

        /// <summary>The value control (text box or label) of a variable control of a display.</summary>
        static Control ValueOf(Control display, string variableControl) =>
            All(Find(display, variableControl)).First(c => c.Name == "txtVar" || c.Name == "lblVar");

        [Fact]
        public void ConfigurationUiOpensEveryDisplayOfItsTreeThroughTreeTilesAndTabs()
        {
            OnUiThread(() =>
            {
                var ui = new Session().Open(FunctionCall(100));
                // Ordering by Top gives the tree buttons in the order they appear on screen, which
                // the next assert compares against.
                var buttons = Find(ui, "ctrlTreeControl").Controls.Cast<Control>().OrderBy(b => b.Top).ToArray();
                Assert.Equal(new[] { "Sensor information", "Outputs", "Sensor configuration", "Diagnosis", "Service", "Information" }, buttons.Select(b => b.Text));
                var opened = new List<string>();
                // Exactly one display must be visible after each step; Single fails the test if
                // none or several are.
                void Shown() => opened.Add(All(ui).OfType<ctrlBaseDisplayControl>().Single(d => d.Visible).DisplayName);
                ctrlTileButton[] Tiles() => All(ui).OfType<ctrlTileButton>().Where(t => t.Visible).ToArray();
                foreach (Control button in buttons)
                {
                    Click(button);
                    Pump(() => false, 200);
                    int tiles = Tiles().Length;
                    // Checked before the tiles are clicked, while the tile view of this button is
                    // still showing.
                    if (button.Text == "Sensor configuration")   // the signal filter and I/Q, C/Q tiles show their choices' texts
                        Assert.Equal(new[] { "Off", "Deactivated", "IO-Link" }, Tiles()
                            .SelectMany(t => (List<clsTileDescriptionItem>)Field(t.DisplayItem, "TileDescriptionItemList"))
                            .Where(d => d.LabelValueType == enumTileItemValueType.tivtPictureValuemapping).Select(d => d.DisplayValue));
                    // A tree button without tiles shows its display directly, so that display is
                    // recorded once.
                    if (tiles == 0)
                        Shown();
                    // Tiles() is queried again on each pass, because showing a display hides the
                    // tile view. Clicking the tree button first brings tile i back before
                    // btShowDisplay is clicked.
                    for (int i = 0; i < tiles; i++)
                    {
                        Click(button);
                        Click(Find(Tiles()[i], "btShowDisplay"));
                        Pump(() => false, 200);
                        // A visible tab control means the display has pages. Each page is selected
                        // in turn and recorded, which is why a single tile can add several names.
                        var tabs = All(ui).OfType<XtraTabControl>().SingleOrDefault(t => t.Visible);
                        if (tabs == null)
                            Shown();
                        else foreach (XtraTabPage page in tabs.TabPages)
                        {
                            tabs.SelectedTabPage = page;
                            Pump(() => false, 100);
                            Shown();
                        }
                    }
                }
                // Thirteen names in total: three come straight from tree buttons, and the Outputs
                // tile adds five tab pages.
                Assert.Equal(new[] { "DisplaySensorInformation", "DisplaySensorConfigurationOutput", "DisplaySensorConfigurationOutput1",
                    "DisplaySensorConfigurationOutput2", "DisplaySensorConfigurationOutput3", "DisplaySensorConfigurationOutput4",
                    "DisplaySensorConfigurationMaintenance", "DisplaySensorConfigurationEvaluation", "DisplaySensorConfigurationInputsAndOutputs",
                    "DisplaySensorDiagnosis", "DisplaySensorService", "DisplayInformationIoLink", "DisplayInformationDTM" }, opened);
            });
        }

        [Fact]
        public void SensorInformationShowsTheDeviceIdentityOnlineAndWritesAnEditedTag()
        {
            OnUiThread(() =>
            {
                var s = new Session();
                var display = Find(s.Open(FunctionCall(100)), "DisplaySensorInformation");
                var tag = (TextBox)ValueOf(display, "ctrlVarFunctionTag");
                Assert.False(tag.ReadOnly);
                tag.Text = "Pump 7";
                // The key press of Enter is what commits the edited text to the offline dataset.
                // Setting Text alone is not enough, so the assert right after reads the dataset.
                typeof(TextBox).GetMethod("OnKeyPress", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(tag, new object[] { new KeyPressEventArgs('\r') });
                Assert.Equal("Pump 7", s.Offline("VarFunctionTag"));

                var vendor = (TextBox)ValueOf(display, "ctrlVarVendor");
                // Before connecting there are no online values yet, and the field shows this
                // placeholder.
                Assert.Equal("-/-", vendor.Text);
                s.Connect();
                Assert.True(Pump(() => vendor.Text == "Dordevel+Quadalio"), vendor.Text);
                Assert.True(vendor.ReadOnly);
                Assert.Equal("FW1.0.6", ValueOf(display, "ctrlVarFirmwareRevision").Text);
            });
        }

        [Fact]
        public void IoLinkInformationShowsTheIdentityAndCommunicationParametersReadAtConnect()
        {
            OnUiThread(() =>
            {
                var s = new Session();
                var ui = (ctrlBaseContainerWithTree)s.Open(FunctionCall(100));
                Assert.True(ui.ShowDisplay("DisplayInformationIoLink"));
                s.Connect();
                var display = Find(ui, "DisplayInformationIoLink");
                // The same identifier appears in hex and decimal form: 0x100705 is 1,048,576 +
                // 1,797 = 1,050,373, matching the next assert.
                Assert.True(Pump(() => ValueOf(display, "ctrlVarDeviceIDHex").Text == "0x100705"));
                Assert.Equal("1050373", ValueOf(display, "ctrlVarDeviceID").Text);
                Assert.Equal("1", ValueOf(display, "ctrlVarVendorID").Text);
                Assert.Equal("1.1", ValueOf(display, "ctrlVarIOLinkVersion").Text);
                // the value has the room its control leaves beside label and unit
                Assert.True(ValueOf(display, "ctrlVarVendorID").Width > 40);
            });
        }

        [Fact]
        public void DtmInformationShowsVersionAndBuildDate()
        {
            OnUiThread(() =>
            {
                var ui = (ctrlBaseContainerWithTree)new Session().Open(FunctionCall(100));
                Assert.True(ui.ShowDisplay("DisplayInformationDTM"));
                var display = Find(ui, "DisplayInformationDTM");
                Assert.True(Pump(() => ValueOf(display, "ctrlVarDTMVersion").Text == "1.0.0.6"));
                // The build date is compared in the current culture's short date form, as the
                // control formats it.
                Assert.Equal(new DateTime(2023, 8, 18).ToShortDateString(), ValueOf(display, "ctrlVarBuildDate").Text);
            });
        }

        [Theory]
        [InlineData("btUpload")]
        [InlineData("btDownload")]
        [InlineData("btCancel")]
        public void AfterConnectWithDifferingValuesTheDialogKeepsTheChosenData(string button)
        {
            OnUiThread(() =>
            {
                var s = new Session();
                var bo = s.Dtm.BOModule;
                // The offline tag now differs from the device's, so going online makes the DTM ask
                // the frame to open the up/down dialog.
                Assert.True(bo.WriteGUIValue(DATASET.OFFLINE, bo.GetIdByName(DATASET.OFFLINE, "VarFunctionTag"), "Pump 7"));
                s.Connect();
                // Recorded arguments are {systemTag, functionCall}, so request[1] is the function
                // call for the dialog.
                var request = s.Frame.WaitFor("OpenDialogActiveXControlRequest").Single();
                var dialog = s.Open(request[1]);
                Assert.Equal("PFVim3Dtm.ConnectUpDownControl", ((IDtmActiveXInformation)s.Dtm).GetActiveXProgId(request[1]));
                Form form = dialog.FindForm();
                Click(Find(dialog, button));
                Assert.True(Pump(() => !form.Visible), "the dialog stays open");
                // The Master's bytes at index 25, with null read as empty and trailing NUL and
                // space padding removed, are compared with the tag.
                string device() => Encoding.ASCII.GetString(s.Master[25] ?? new byte[0]).TrimEnd('\0', ' ');
                switch (button)
                {
                    // Upload takes the device's empty tag into the offline data, and the device
                    // stays empty.
                    case "btUpload":
                        Assert.Equal("", s.Offline("VarFunctionTag"));
                        Assert.Equal("", device());
                        break;
                    case "btDownload":
                        // Download writes asynchronously, so the test pumps until the device holds
                        // the edited tag.
                        Assert.True(Pump(() => device() == "Pump 7"), device());
                        Assert.Equal("Pump 7", s.Offline("VarFunctionTag"));
                        break;
                    default:
                        // Cancel goes back offline: the first change recorded is going online, and
                        // the second must be False.
                        Assert.True(s.Frame.WaitFor("OnOnlineStateChanged", 2).Length == 2);
                        Assert.Equal(new[] { "VIM3_1", "False" }, s.Frame.Of("OnOnlineStateChanged").Last());
                        Assert.Equal("Pump 7", s.Offline("VarFunctionTag"));
                        break;
                }
            });
        }

        [Fact]
        public void ClosingTheUiStopsTheProcessDataItKeptReading()
        {
            OnUiThread(() =>
            {
                var channel = new CountingChannel();
                var s = new Session(channel);
                s.Connect();
                var ui = s.Open(FunctionCall(100));
                // Reads are counted from the moment the UI opens. More than two new reads show
                // that it polls cyclically.
                int atOpen = channel.ProcessDataReads;
                Assert.True(Pump(() => channel.ProcessDataReads > atOpen + 2));
                ui.FindForm().Close();
                // This 600 ms lets reads already under way finish before the count is taken, so
                // the next second must add none.
                Pump(() => false, 600);
                int atClose = channel.ProcessDataReads;
                Pump(() => false, 1000);
                Assert.Equal(atClose, channel.ProcessDataReads);
                Assert.True(ui.IsDisposed);
            });
        }

        [Fact]
        public void LanguageSwitchRelabelsTheOpenUi()
        {
            OnUiThread(() =>
            {
                var s = new Session();
                var ui = s.Open(FunctionCall(100));
                var display = Find(ui, "DisplaySensorInformation");
                Assert.Equal("Firmware revision", Find(Find(display, "ctrlVarFirmwareRevision"), "lblVarLabel").Text);
                // 1031 switches the DTM to German texts; the labels change through posted updates,
                // hence the Pump.
                Assert.True(((IDtm)s.Dtm).SetLanguage(1031));
                Assert.True(Pump(() => Find(Find(display, "ctrlVarFirmwareRevision"), "lblVarLabel").Text == "Firmwarestand"));
                Assert.Contains("Sensorinformation", Find(ui, "ctrlTreeControl").Controls.Cast<Control>().Select(b => b.Text));

                // the tab captions of the Outputs tile follow the language both ways
                Click(Find(ui, "ctrlTreeControl").Controls.Cast<Control>().Single(b => b.Text == "Ausgänge"));
                // With the Outputs button clicked, exactly one tile is visible; clicking it opens
                // the tabbed output display.
                Click(All(ui).OfType<ctrlTileButton>().Single(t => t.Visible));
                var tab = All(ui).OfType<XtraTabControl>().Single(t => t.Visible).TabPages[0];
                Assert.Equal("Ausgänge", tab.Text.Trim());
                // 1033 switches back, checking that the same open tab page follows the language in
                // both directions.
                Assert.True(((IDtm)s.Dtm).SetLanguage(1033));
                Assert.True(Pump(() => tab.Text.Trim() == "Outputs"), tab.Text);
            });
        }

        [Fact]
        public void RegistrationOfBothUiControlsWritesAndDeletesTheirControlKeys()
        {
            // This runs on the test thread, not through OnUiThread, because it creates no forms.
            foreach (Type type in new[] { typeof(SELBERO.PF.VIM3.UI.Container.ctrlConfiguration), typeof(SELBERO.PF.VIM3.UI.Container.ctrlConnectUpDownload) })
            {
                string clsid = @"CLSID\" + type.GUID.ToString("B");
                // Each control type must have exactly one static method marked with the given
                // attribute; Single fails otherwise.
                MethodInfo Fn(Type attr) => type.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Single(m => m.IsDefined(attr));
                Registry.ClassesRoot.CreateSubKey(clsid).Close();    // what regasm writes before it calls the register function
                Fn(typeof(ComRegisterFunctionAttribute)).Invoke(null, new object[] { type });
                using (var key = Registry.ClassesRoot.OpenSubKey(clsid))
                {
                    Assert.NotNull(key.OpenSubKey("Control"));
                    Assert.Equal("131457", key.OpenSubKey("MiscStatus").GetValue(""));
                    Assert.True(Guid.TryParse((string)key.OpenSubKey("TypeLib").GetValue(""), out Guid lib) && lib != Guid.Empty);
                    Assert.Equal("1.0", key.OpenSubKey("Version").GetValue(""));
                }
                Fn(typeof(ComUnregisterFunctionAttribute)).Invoke(null, new object[] { type });
                // Unregistering removes the whole CLSID key, not only the subkeys the register
                // function added.
                Assert.Null(Registry.ClassesRoot.OpenSubKey(clsid));
            }
        }
    }
}
