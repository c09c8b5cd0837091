using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Jigfdt.Fdt100;
using SELBERO.BaseUI;
using SELBERO.DTM.BusinessObject;
using SELBERO.DTM.DataItems;
using SELBERO.PF.VIM3.Dtm;
using SELBERO.PF.VIM3.UI.Container;
using Stubs;
using Xunit;
using static PFVim3Dtm.Tests.Fdt;
using static PFVim3Dtm.Tests.Ui;

namespace PFVim3Dtm.Tests
{
    /// <summary>
    /// The displays of the configuration UI (function 100) with the DTM and the IO-Link master stand-in: values,
    /// edits offline and online, comparison, validation and logging, each through the UI's own write path.
    /// </summary>
    public class DisplayValueTests
    {
        /// <summary>A DTM with its frame, the device stand-in and function 100 open in a window.</summary>
        sealed class Rig : IDisposable
        {
            public readonly TestFrame Frame = new TestFrame();
            public readonly IoLinkMaster Device = new IoLinkMaster();
            public readonly DtmMain Dtm;
            public readonly ctrlConfiguration Ui = new ctrlConfiguration { Dock = DockStyle.Fill };
            readonly Form m_Form = new Form { Width = 1100, Height = 800 };

            public Rig(bool online, Action<IoLinkMaster> deviceSetup = null)
            {
                deviceSetup?.Invoke(Device);
                Dtm = Fdt.Start(Frame, Device);
                m_Form.Controls.Add(Ui);
                m_Form.Show();
                Assert.True(((IDtmActiveXControl)Ui).Init(Guid.NewGuid().ToString(),
                    "<FDT xmlns=\"x-schema:DTMFunctionCallSchema.xml\" xmlns:func=\"x-schema:DTMFunctionsSchema.xml\"><FDTFunctionCall func:functionId=\"100\"/></FDT>", (IDtm)Dtm));
                Pump(() => false, 300);
                if (online)
                {
                    Assert.True(((IDtmOnline)Dtm).GoOnline());
                    Assert.True(Pump(() => Frame.Of("OnProgress").Any(p => p[1].StartsWith("Initial upload") && p[3] == "False")), "initial upload");
                }
            }

            public BaseBo Bo { get { return (BaseBo)Dtm.BOModule; } }
            public DataItem Item(string name) { return Bo.GetDataItem(name); }

            /// <summary>Writes as a control of a display does (FDTBaseContainerControl.WriteVariable on the write menu).</summary>
            public bool Write(string variable, object value, enumDataset dataset = enumDataset.Offline)
            {
                bool ok = Ui.WriteVariable(dataset, Ui.WriteMenuName, variable, value);
                Pump(() => false, 100);
                return ok;
            }

            public T Find<T>(Func<T, bool> match) where T : Control
            {
                return All(Ui).OfType<T>().FirstOrDefault(match);
            }

            public void Dispose()
            {
                ((IDtmActiveXControl)Ui).PrepareToRelease();
                m_Form.Close();
                m_Form.Dispose();
                ((IDtm)Dtm).PrepareToRelease();
            }
        }

        static uint U32(byte[] b, int offset) { return (uint)(b[offset] << 24 | b[offset + 1] << 16 | b[offset + 2] << 8 | b[offset + 3]); }

        // The outputs display shows the measured values and switch states (readable in their boxes) of the device's
        // process data and draws them in the trend chart; the zoom sets the chart's value axis.
        [Fact]
        public void Outputs_FollowProcessData_AndZoom()
        {
            OnUiThread(() =>
            {
                using (var rig = new Rig(true, d => d[65] = new byte[] { 0, 1, 0, 0, 0, 0 }))   // SSC1.1: single point at 0
                {
                    Assert.True(rig.Ui.ShowDisplay("DisplaySensorConfigurationOutput"));
                    var output1 = rig.Find<Control>(c => c.Name == "ctrlOutput1");
                    var value = All(output1).First(c => c.Name == "lblDistance");
                    Assert.True(Pump(() => value.Text.EndsWith("mm/s") && value.Text == (string)rig.Item("VarMDC1OnlineValue").ValueObjectOnline), value.Text);
                    ComboBox State(string name) => All(output1).First(c => c.Name == name).Controls.OfType<ComboBox>().Single();
                    Assert.True(Pump(() => State("ctrlSP1State").Text == "On" && State("ctrlSP2State").Text == "Off"), State("ctrlSP1State").Text);
                    Assert.True(State("ctrlSP1State").Width - SystemInformation.VerticalScrollBarWidth > TextRenderer.MeasureText("Off", State("ctrlSP1State").Font).Width);   // readable
                    var chart = (DevExpress.XtraCharts.ChartControl)All(output1).First(c => c is DevExpress.XtraCharts.ChartControl);
                    var points = (System.Collections.ICollection)Field(chart.Series[0].Points, "Points");
                    Assert.True(Pump(() => points.Count >= 3), "trend points");

                    Assert.True(rig.Write("VarMDC1Zoom", 25));
                    var axisY = ((DevExpress.XtraCharts.SwiftPlotSeriesViewBase)(DevExpress.XtraCharts.SwiftPlotSeriesView)chart.Series[0].View).AxisY;
                    Assert.True(Pump(() => Convert.ToDouble(axisY.Range.MaxValue) == 25));
                }
            });
        }

        // A switch point edited offline is kept in the DTM only; edited online in its channel's display it is written to the device.
        [Fact]
        public void SwitchPoint_OfflineKept_OnlineWrittenToDevice()
        {
            OnUiThread(() =>
            {
                using (var rig = new Rig(false))
                {
                    Assert.True(rig.Write("VarSwitchPoint21SP1", 1.5f));
                    Assert.Equal(1.5f, Convert.ToSingle(rig.Item("VarSwitchPoint21SP1").ValueObject));
                    Assert.True(rig.Item("VarSwitchPoint21SP1").HasToBeWritten);
                    Assert.Equal(0u, U32(rig.Device[0x44], 0));

                    Assert.True(((IDtmOnline)rig.Dtm).GoOnline());
                    Assert.True(Pump(() => rig.Frame.Of("OnProgress").Any(p => p[1].StartsWith("Initial upload") && p[3] == "False")));
                    Assert.Equal(0u, U32(rig.Device[0x44], 0));

                    Assert.True(rig.Ui.ShowDisplay("DisplaySensorConfigurationOutput2"));   // MDC2's own display
                    var mode = (ComboBox)All(rig.Find<Control>(c => c.Name == "ctrlOutput"))
                        .First(c => c.GetType().Name == "BaseComboBoxEnhanced" && (string)Field(c, "m_VariableName") == "VarSwitchPoint21Mode");
                    Assert.True(Pump(() => mode.Items.Count == 3));
                    mode.SelectedIndex = 2;   // Window: SP1 and SP2
                    Assert.True(Pump(() => rig.Item("VarSwitchPoint21SP2").IsVisible));
                    Assert.True(rig.Write("VarSwitchPoint21SP2", 2.5f));
                    Assert.True(rig.Write("VarSwitchPoint21OffDelay", 300));
                    Assert.True(Pump(() => rig.Device[0x45][1] == 2 && U32(rig.Device[0x44], 4) == 250
                        && (rig.Device[0x56][0] << 8 | rig.Device[0x56][1]) == 300), "device " + BitConverter.ToString(rig.Device[0x44]));
                }
            });
        }

        // The signal filter written online reaches the device, and its description follows the choice.
        [Fact]
        public void SignalFilter_WrittenOnline_DescriptionFollows()
        {
            OnUiThread(() =>
            {
                using (var rig = new Rig(true))
                {
                    Assert.True(rig.Ui.ShowDisplay("DisplaySensorConfigurationEvaluation"));
                    Assert.True(rig.Write("VarSignalFilter", 2));
                    Assert.True(Pump(() => rig.Device[0x60][0] == 2));
                    Assert.Equal(2, Convert.ToInt32(rig.Item("LabelSignalFilterDescription").ValueObject));
                    var description = rig.Find<Control>(c => c.Name == "lblDescription");
                    Assert.True(Pump(() => description.Text == "Medium filtering."), description.Text);   // the enum text, not the number
                }
            });
        }

        // The IQ function chooses which limit value is shown; the limit is written to the device scaled by 100.
        [Fact]
        public void IQFunction_ShowsItsLimit_WritesScaledValue()
        {
            OnUiThread(() =>
            {
                using (var rig = new Rig(true))
                {
                    Assert.True(rig.Ui.ShowDisplay("DisplaySensorConfigurationInputsAndOutputs"));
                    Assert.True(rig.Write("VarIQFunction", 12));
                    Assert.True(rig.Item("VarIQFunctionARMS").IsVisible);
                    Assert.False(rig.Item("VarIQFunctionVRMS").IsVisible);
                    Assert.True(rig.Write("VarIQFunctionARMS", 0.5f));
                    Assert.True(rig.Write("VarCQFunction", 1));
                    Assert.True(Pump(() => rig.Device[0x71][0] == 12 && U32(rig.Device[0x73], 0) == 50 && rig.Device[0x70][0] == 1),
                        BitConverter.ToString(rig.Device[0x73]));
                }
            });
        }

        // The DTM and the device hold different tags. The value-state icon beside a tag opens the comparison popup:
        // "use DTM value" writes the DTM's value to the device (VarWriteValue = the variable's name, IoLinkBaseBo.DownloadValue
        // while online); "use device value" takes the device's value into the DTM.
        [Fact]
        public void ValueState_TakeDtmOrDeviceValue()
        {
            OnUiThread(() =>
            {
                using (var rig = new Rig(false))
                {
                    Assert.True(rig.Write("VarFunctionTag", "Pump 7"));
                    Assert.True(rig.Write("VarApplicationTag", "Line 3"));
                    Assert.True(((IDtmOnline)rig.Dtm).GoOnline());
                    Assert.True(Pump(() => rig.Frame.Of("OnProgress").Any(p => p[1].StartsWith("Initial upload") && p[3] == "False")));
                    void Take(string variableControl, string button)
                    {
                        var icon = Find(rig.Find<Control>(c => c.Name == variableControl), "picData");
                        Assert.True(Pump(() => icon.Visible), "no value-state icon");
                        var timer = new Timer { Interval = 100 };
                        timer.Tick += delegate
                        {
                            Form popup = Application.OpenForms.OfType<SELBERO.PF.BaseUi.UI.Forms.frmDisplayContainer>().FirstOrDefault();
                            if (popup != null) { timer.Stop(); Click(popup, button); }
                        };
                        timer.Start();
                        Click(icon);                                  // the popup is modal: this returns once it closed
                        timer.Dispose();
                        Assert.True(Pump(() => !icon.Visible), "the values still differ");
                    }
                    Take("ctrlVarFunctionTag", "btUseDTMValue");
                    Assert.Equal("Pump 7", System.Text.Encoding.ASCII.GetString(rig.Device[0x19]).TrimEnd('\0', ' '));
                    Take("ctrlVarAppTag", "btUseDeviceValue");
                    Assert.Equal("", rig.Item("VarApplicationTag").ValueObject);
                }
            });
        }

        // An entry outside the range file's rule is refused (validation variable "name:-") and its message goes
        // to the frame; the limit itself (u16 off-delay: 65535) passes.
        [Fact]
        public void Validation_RefusesValueOutsideRange()
        {
            OnUiThread(() =>
            {
                using (var rig = new Rig(false))
                {
                    Assert.True(rig.Write("VarValidateVariable", "VarSwitchPoint11OffDelay:VarSwitchPoint11OffDelay=70000"));
                    Assert.Equal("VarSwitchPoint11OffDelay:-", rig.Item("VarLastValidationFailVariable").ValueObject);
                    Assert.Contains("70000", rig.Frame.WaitFor("OnErrorMessage").Single()[1]);
                    Assert.True(rig.Write("VarValidateVariable", "VarSwitchPoint11OffDelay:VarSwitchPoint11OffDelay=65535"));
                    Assert.Equal("VarSwitchPoint11OffDelay:+", rig.Item("VarLastValidationFailVariable").ValueObject);
                }
            });
        }

        // Start logging (file chosen in the save dialog), one line per process-data cycle; a disconnect while it
        // runs is refused (default answer of the question), stop ends it.
        [Fact]
        public void Logging_WritesCsv_BlocksDisconnect_Stops()
        {
            OnUiThread(() =>
            {
                string file = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "u6a_log_" + Guid.NewGuid().ToString("N") + ".csv");
                using (var rig = new Rig(true))
                {
                    var questions = new List<string>();
                    var timer = new System.Windows.Forms.Timer { Interval = 300 };
                    timer.Tick += delegate
                    {
                        foreach (Form dialog in Application.OpenForms.Cast<Form>().ToArray())
                        {
                            Button no = All(dialog).OfType<Button>().FirstOrDefault(b => b.Text == "No");
                            if (dialog.GetType().FullName.Contains("DialogForm"))
                            {
                                // the save dialog: the file name, then Save
                                All(dialog).OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && !c.Text.Contains("*.csv")).Text = file;
                                All(dialog).OfType<Button>().First(b => b.Text == "Save").PerformClick();
                            }
                            else if (no != null)
                            {
                                questions.Add(dialog.Controls.Cast<Control>().Select(c => c.Text).FirstOrDefault(t => t.Length > 10) ?? dialog.Text);
                                no.PerformClick();   // the disconnect question: stay connected
                            }
                        }
                    };
                    timer.Start();
                    try
                    {
                        Assert.True(rig.Write("ButtonLogStart", 1));
                        Assert.True(Pump(() => System.IO.File.Exists(file)));
                        Pump(() => false, 1500);    // process-data cycles of 200 ms; the file is read once the logging stopped
                        Assert.False(rig.Item("ButtonLogStart").IsVisible);
                        Assert.False(((IDtm)rig.Dtm).PrepareToReleaseCommunication());
                        Assert.Single(questions);
                        Assert.True(rig.Write("ButtonLogStop", 1));
                        Assert.Equal(0, Convert.ToInt32(rig.Item("VarLogActive").ValueObject));
                        Assert.True(System.IO.File.ReadAllLines(file).Count(l => l.StartsWith("\"VarTrendData\";")) >= 3);
                        int lines = System.IO.File.ReadAllLines(file).Length;
                        Pump(() => false, 800);
                        Assert.Equal(lines, System.IO.File.ReadAllLines(file).Length);
                    }
                    finally { timer.Dispose(); }
                }
                System.IO.File.Delete(file);
            });
        }
    }
}
