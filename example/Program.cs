// The example frame: a stand-in for an FDT frame application. It creates the VIM3 DTM, gives it a container
// (this window) and an IO-Link master channel with a simulated VIM3 behind it (stubs/IoLinkMaster.cs), lists the
// DTM's functions, opens their UIs, connects, uploads and downloads, switches the language, and shows what the
// DTM reports. Start: mono example/bin/Debug/net48/Example.exe [--identity=VVVV:DDDDDD] (hex vendor and device
// ID the device reports; default 0001:100705, another one tries a wrong device).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml;
using Jigfdt.Fdt100;
using SELBERO.PF.VIM3.Dtm;
using Stubs;

namespace Example
{
    /// <summary>
    /// Reads the optional device identity from the command line and runs the frame window with an
    /// IoLinkMaster built from it.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            ushort vendorId = 0x0001;
            uint deviceId = 0x100705;
            // Every argument is checked, so when --identity appears more than once the last one
            // wins.
            foreach (string arg in args)
            {
                if (arg.StartsWith("--identity="))
                {
                    // Substring(11) skips the 11 characters of "--identity=":
                    // "--identity=0001:100705" gives ids {"0001", "100705"}, so vendor 0x0001 and
                    // device 0x100705. Without a ':' ids has one entry and ids[1] throws. A vendor
                    // part above FFFF makes ushort.Parse throw. Either way the program stops
                    // before the window opens.
                    string[] ids = arg.Substring(11).Split(':');
                    vendorId = ushort.Parse(ids[0], NumberStyles.HexNumber);
                    deviceId = uint.Parse(ids[1], NumberStyles.HexNumber);
                }
            }
            Application.EnableVisualStyles();
            Application.Run(new Frame(new IoLinkMaster(vendorId, deviceId)));
        }
    }

    /// <summary>The frame's window, which is also the container the DTM gets in Environment2.</summary>
    class Frame : Form, IFdtContainer, IDtmEvents, IFdtActiveX, IFdtActiveX2, IDtmSingleDeviceDataAccessEvents
    {
        /// <summary>
        /// Passed to Environment2 as the DTM's system tag; the event handlers below receive a
        /// systemTag but do not check it.
        /// </summary>
        const string CSYSTEMTAG = "VIM3_1";
        readonly IoLinkMaster m_Master;
        DtmMain m_Dtm;
        /// <summary>
        /// LCID given to SetLanguage: 1033 English, 1031 German; the language button flips between
        /// exactly these two.
        /// </summary>
        int m_Language = 1033;
        /// <summary>
        /// UI windows opened by OpenUi; each removes itself on FormClosed, and closing the frame
        /// closes all that are left.
        /// </summary>
        readonly List<Form> m_UiForms = new List<Form>();
        int m_CloseStep;          // 0 open, 1 communication being released, 2 DTM being released, 3 released
        /// <summary>
        /// Each wait in the close sequence gets 5 s; CloseNext stops and restarts it, and a Tick
        /// forces step 3 so OnFormClosing lets the window close.
        /// </summary>
        readonly Timer m_CloseTimer = new Timer { Interval = 5000 };

        readonly ListBox m_Functions = new ListBox { Dock = DockStyle.Left, Width = 260 };
        readonly TextBox m_Log = new TextBox { Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, WordWrap = false };
        readonly Label m_State = new Label { Text = "OFFLINE", AutoSize = true, Padding = new Padding(0, 6, 0, 0) };
        readonly Label m_ProgressText = new Label { AutoSize = true, Padding = new Padding(0, 6, 0, 0) };
        readonly ProgressBar m_Progress = new ProgressBar { Width = 150, Visible = false };

        public Frame(IoLinkMaster master)
        {
            m_Master = master;
            Text = "VIM3 DTM - example frame";
            Width = 1000;
            Height = 650;
            FlowLayoutPanel bar = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 34 };
            // The buttons cast m_Dtm when clicked, not now; OnLoad has created the DTM by the time
            // the window can be clicked. Each logs only the immediate bool answer.
            bar.Controls.Add(Button("Connect", delegate { Log("GoOnline: " + ((IDtmOnline)m_Dtm).GoOnline()); }));
            bar.Controls.Add(Button("Disconnect", delegate { Log("PrepareToReleaseCommunication: " + ((IDtm)m_Dtm).PrepareToReleaseCommunication()); }));
            // A fresh GUID is the invoke id of each request; the outcome arrives later through
            // OnUploadFinished or OnDownloadFinished.
            bar.Controls.Add(Button("Upload", delegate { Log("UploadRequest: " + ((IDtmOnlineParameter)m_Dtm).UploadRequest(Guid.NewGuid().ToString(), "")); }));
            bar.Controls.Add(Button("Download", delegate { Log("DownloadRequest: " + ((IDtmOnlineParameter)m_Dtm).DownloadRequest(Guid.NewGuid().ToString(), "")); }));
            bar.Controls.Add(Button("English / Deutsch", delegate
            {
                m_Language = m_Language == 1033 ? 1031 : 1033;
                Log("SetLanguage(" + m_Language + "): " + ((IDtm)m_Dtm).SetLanguage(m_Language));
                // The function list is read again so it shows what GetFunctions returns after the
                // language switch.
                ListFunctions();
            }));
            bar.Controls.Add(m_State);
            bar.Controls.Add(m_Progress);
            bar.Controls.Add(m_ProgressText);
            m_Functions.DoubleClick += delegate { RunFunction(); };
            m_Functions.KeyDown += (s, e) => { if (e.KeyCode == Keys.Enter) RunFunction(); };
            // WinForms docks from the last-added control back to the first, so the bar takes the
            // top edge, then the list the left, the splitter sits right of it and the log fills
            // the rest. Changing this order rearranges the window.
            Controls.Add(m_Log);
            Controls.Add(new Splitter { Dock = DockStyle.Left });
            Controls.Add(m_Functions);
            Controls.Add(bar);
            m_CloseTimer.Tick += delegate { Log("no answer from the DTM, closing anyway"); m_CloseStep = 3; Close(); };
        }

        static Button Button(string text, EventHandler click)
        {
            Button b = new Button { Text = text, AutoSize = true };
            b.Click += click;
            return b;
        }

        /// <summary>
        /// Initialization order: create the DTM, hand it this window as container (Environment2),
        /// read its information, InitNew with the device type taken from that information, allow
        /// private dialogs, give it the master as communication, then list its functions.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            m_Dtm = new DtmMain();
            Log("Environment2: " + ((IDtm2)m_Dtm).Environment2(CSYSTEMTAG, this, ""));
            string info = ((IDtmInformation)m_Dtm).GetInformation("");
            Log("GetInformation:\r\n" + info);
            // Matched by local name in any namespace; null when the information has no
            // DtmDeviceType element or does not parse.
            XmlElement type = FirstElement(info, "DtmDeviceType");
            // The device type element is wrapped in an FDT root of the device type schema. When
            // none was found, InitNew gets that root empty.
            string typeDoc = "<FDT xmlns=\"x-schema:DTMDeviceTypeSchema.xml\" xmlns:fdt=\"x-schema:FDTDataTypesSchema.xml\">"
                + (type != null ? type.OuterXml : "") + "</FDT>";
            Log("InitNew: " + ((IDtm)m_Dtm).InitNew(typeDoc));
            Log("PrivateDialogEnabled: " + ((IDtm)m_Dtm).PrivateDialogEnabled(true));
            // The identity is logged as X4:X6, e.g. vendor 1 and device 0x100705 give
            // "0001:100705".
            Log("SetCommunication: " + ((IDtm)m_Dtm).SetCommunication(m_Master) + " (device identity "
                + m_Master.VendorId.ToString("X4") + ":" + m_Master.DeviceId.ToString("X6") + ")");
            ListFunctions();
        }

        #region functions and their UIs

        /// <summary>
        /// One entry of the function list box; ToString is the text the ListBox shows.
        /// </summary>
        class Function
        {
            public string Id, Label, ProgId;
            public override string ToString() { return Id + "  " + Label; }
        }

        /// <summary>
        /// Every element with a functionId attribute counts, whatever its name or prefix. Elements
        /// with visible="0" are left out, and for a repeated id only the first is kept (seen.Add
        /// returns false for repeats). The label is the first present of label, name and
        /// descriptor, otherwise the progId.
        /// </summary>
        void ListFunctions()
        {
            string xml = ((IDtm)m_Dtm).GetFunctions("");
            Log("GetFunctions:\r\n" + xml);
            // Cleared before parsing, so XML that does not parse leaves an empty list.
            m_Functions.Items.Clear();
            HashSet<string> seen = new HashSet<string>();
            XmlDocument doc = Parse(xml);
            if (doc == null)
                return;
            foreach (XmlElement el in doc.GetElementsByTagName("*"))
            {
                string id = Attribute(el, "functionId");
                if (id != "" && Attribute(el, "visible") != "0" && seen.Add(id))
                {
                    Function f = new Function { Id = id, Label = Attribute(el, "label", "name", "descriptor"), ProgId = Attribute(el, "progId") };
                    if (f.Label == "")
                        f.Label = f.ProgId;
                    m_Functions.Items.Add(f);
                }
            }
        }

        /// <summary>
        /// Builds the FDTFunctionCall document that InvokeFunctionRequest, GetActiveXProgId and a
        /// control's Init receive; the id goes into func:functionId as it is.
        /// </summary>
        static string FunctionCall(string id)
        {
            return "<?xml version=\"1.0\"?>\n<FDT xmlns=\"x-schema:DTMFunctionCallSchema.xml\" xmlns:func=\"x-schema:DTMFunctionsSchema.xml\" "
                + "xmlns:appId=\"x-schema:FDTApplicationIdSchema.xml\" xmlns:ops=\"x-schema:FDTOperationPhaseSchema.xml\" >\n"
                + " <FDTFunctionCall func:functionId=\"" + id + "\"/>\n</FDT>";
        }

        /// <summary>
        /// A function with a ProgId, from the DTM or from the function list, opens a non-modal UI.
        /// Any other function is invoked with a fresh invoke id, and OnInvokedFunctionFinished
        /// reports the result.
        /// </summary>
        void RunFunction()
        {
            Function f = m_Functions.SelectedItem as Function;
            if (f == null)
                return;
            string call = FunctionCall(f.Id);
            if (ProgIdOf(call, f.ProgId) != "")
                OpenUi(call, false, f.ProgId);
            else
                Log("InvokeFunctionRequest(" + f.Id + "): " + ((IDtm)m_Dtm).InvokeFunctionRequest(Guid.NewGuid().ToString(), call));
        }

        /// <summary>
        /// The DTM's answer wins when it implements IDtmActiveXInformation and returns a non-empty
        /// ProgId; otherwise the ProgId from the function XML is used, which may be "".
        /// </summary>
        string ProgIdOf(string functionCall, string progId)
        {
            IDtmActiveXInformation ax = m_Dtm as IDtmActiveXInformation;
            string p = ax != null ? ax.GetActiveXProgId(functionCall) : null;
            return string.IsNullOrEmpty(p) ? progId : p;
        }

        /// <summary>Creates the control class registered under the function's ProgId, hosts it and initializes it.</summary>
        void OpenUi(string functionCall, bool modal, string xmlProgId = "")
        {
            string progId = ProgIdOf(functionCall, xmlProgId);
            Type[] types;
            // Only the DTM's assembly is searched. If some of its types fail to load, the ones
            // that did load are still searched.
            try { types = typeof(DtmMain).Assembly.GetTypes(); }
            catch (ReflectionTypeLoadException ex) { types = ex.Types.Where(t => t != null).ToArray(); }
            // Takes the first type whose ProgIdAttribute equals progId exactly, case included.
            Type type = types.FirstOrDefault(t => t.GetCustomAttributes(typeof(ProgIdAttribute), false)
                .Cast<ProgIdAttribute>().Any(a => a.Value == progId));
            if (type == null)
            {
                Log("no control class with ProgId '" + progId + "'");
                return;
            }
            // The type needs a public parameterless constructor, must derive from Control and must
            // implement IDtmActiveXControl, or this cast or the ones in the handlers below throw.
            Control control = (Control)Activator.CreateInstance(type);
            control.Dock = DockStyle.Fill;
            Form form = new Form { Text = progId, Width = 1000, Height = 700 };
            form.Controls.Add(control);
            // One invoke id per opened UI, passed to the control's Init.
            string invokeId = Guid.NewGuid().ToString();
            // Closing the window tells the control to prepare its release. The removal here is why
            // OnFormClosing walks a copy of m_UiForms.
            form.FormClosed += delegate
            {
                m_UiForms.Remove(form);
                Log("PrepareToRelease(" + progId + "): " + ((IDtmActiveXControl)control).PrepareToRelease());
            };
            m_UiForms.Add(form);
            // Init is called on Load, after the control is hosted in the form. The handler must be
            // attached before Show, which raises Load.
            form.Load += delegate { Log("Init(" + progId + "): " + ((IDtmActiveXControl)control).Init(invokeId, functionCall, (IDtm)m_Dtm)); };
            // ShowDialog blocks until the UI window is closed; OpenDialogActiveXControlRequest
            // uses it, OpenActiveXControlRequest and RunFunction do not.
            if (modal)
                form.ShowDialog(this);
            else
                form.Show(this);
        }

        #endregion

        #region close: release the communication, then the DTM

        /// <summary>
        /// Closing runs in steps. The first attempt cancels the close, closes the UI windows and
        /// asks the DTM to prepare releasing its communication. If it agrees, step 1 waits for
        /// OnPreparedToReleaseCommunication, and CloseNext carries on from there. Attempts while at
        /// step 1 or 2 are cancelled and ignored. At step 3, or when no DTM was created, the window
        /// closes.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            if (m_CloseStep == 3 || m_Dtm == null)
                return;
            e.Cancel = true;
            if (m_CloseStep != 0)
                return;
            foreach (Form f in m_UiForms.ToArray())
                f.Close();
            bool ok = ((IDtm)m_Dtm).PrepareToReleaseCommunication();
            Log("PrepareToReleaseCommunication: " + ok);
            // When the DTM refuses, the step stays 0 and the window stays open, so the user can
            // close again later.
            if (ok)
            {
                m_CloseStep = 1;
                m_CloseTimer.Start();
            }
        }

        /// <summary>
        /// Runs from OnPreparedToReleaseCommunication at step 1 and from OnPreparedToRelease at
        /// step 2.
        /// </summary>
        void CloseNext()
        {
            // Stopped first so the timeout of the step just finished cannot fire.
            m_CloseTimer.Stop();
            if (m_CloseStep == 1)
            {
                Log("ReleaseCommunication: " + ((IDtm)m_Dtm).ReleaseCommunication());
                // The step and timer are set before PrepareToRelease is called, so an
                // OnPreparedToRelease raised during that call on the UI thread already finds step
                // 2.
                m_CloseStep = 2;
                m_CloseTimer.Start();
                Log("PrepareToRelease: " + ((IDtm)m_Dtm).PrepareToRelease());
            }
            else if (m_CloseStep == 2)
            {
                // Step 3 makes OnFormClosing let this Close through.
                m_CloseStep = 3;
                Close();
            }
        }

        #endregion

        #region what the DTM sends (IDtmEvents, IFdtActiveX, IFdtActiveX2, IDtmSingleDeviceDataAccessEvents)

        /// <summary>
        /// The DTM may call these handlers from another thread, so each one runs its work through
        /// Ui.
        /// </summary>
        public void OnErrorMessage(string systemTag, string errorMessage)
        {
            Ui(delegate { Log("ERROR: " + errorMessage); });
        }

        public void OnProgress(string systemTag, string title, short percent, bool show)
        {
            Ui(delegate
            {
                m_Progress.Visible = show;
                // ProgressBar.Value throws outside 0..100, so percent is clamped: -5 shows 0, 150
                // shows 100.
                m_Progress.Value = Math.Max(0, Math.Min(100, (int)percent));
                m_ProgressText.Text = show ? title + " " + percent + "%" : "";
                // Only the final call, the one that hides the bar, is logged.
                if (!show)
                    Log("OnProgress: " + title + " " + percent + "%, done");
            });
        }

        public void OnPrint(string systemTag, string functionCall)
        {
            Ui(delegate
            {
                Log("OnPrint: " + functionCall);
                // The documentation is fetched with the same function call the print request
                // carried; null is shown as an empty text.
                string doc = ((IDtmDocumentation)m_Dtm).GetDocumentation(functionCall);
                Form f = new Form { Text = "Documentation", Width = 800, Height = 600 };
                f.Controls.Add(new TextBox { Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, Text = doc ?? "" });
                f.Show(this);
            });
        }

        public void OnInvokedFunctionFinished(string systemTag, string invokeId, bool success) { Ui(delegate { Log("OnInvokedFunctionFinished: " + success); }); }
        /// <summary>
        /// Only advances the close sequence while it waits at step 2; at any other time the event
        /// is only logged.
        /// </summary>
        public void OnPreparedToRelease(string systemTag) { Ui(delegate { Log("OnPreparedToRelease"); if (m_CloseStep == 2) CloseNext(); }); }
        /// <summary>
        /// Only advances the close sequence while it waits at step 1.
        /// </summary>
        public void OnPreparedToReleaseCommunication(string systemTag) { Ui(delegate { Log("OnPreparedToReleaseCommunication"); if (m_CloseStep == 1) CloseNext(); }); }
        public void OnOnlineStateChanged(string systemTag, bool online) { Ui(delegate { m_State.Text = online ? "ONLINE" : "OFFLINE"; Log("OnOnlineStateChanged: " + online); }); }
        public void OnUploadFinished(string systemTag, bool success) { Ui(delegate { Log("OnUploadFinished: " + success); }); }
        public void OnDownloadFinished(string systemTag, bool success) { Ui(delegate { Log("OnDownloadFinished: " + success); }); }
        public void OnParameterChanged(string systemTag, string parameterXml) { Ui(delegate { Log("OnParameterChanged: " + parameterXml); }); }

        /// <summary>
        /// Answers true at once. The UI opens through Ui: queued when called from another thread,
        /// otherwise opened before returning.
        /// </summary>
        public bool OpenActiveXControlRequest(string systemTag, string functionCall)
        {
            Ui(delegate { OpenUi(functionCall, false); });
            return true;
        }

        /// <summary>
        /// Called on the UI thread, this returns only after the modal window is closed; called from
        /// another thread, it returns at once and the dialog opens later.
        /// </summary>
        public bool OpenDialogActiveXControlRequest(string systemTag, string functionCall)
        {
            Ui(delegate { Log("OpenDialogActiveXControlRequest: " + functionCall); OpenUi(functionCall, true); });
            return true;
        }

        public void OnItemListResponse(string invokeId, string itemList) { Ui(delegate { Log("OnItemListResponse: " + itemList); }); }
        public void OnReadResponse(string invokeId, string itemList) { Ui(delegate { Log("OnReadResponse: " + itemList); }); }
        public void OnWriteResponse(string invokeId, string itemList) { Ui(delegate { Log("OnWriteResponse: " + itemList); }); }

        #endregion

        /// <summary>
        /// BeginInvoke queues the action on the window's thread without waiting; on that thread the
        /// action runs directly.
        /// </summary>
        void Ui(MethodInvoker action)
        {
            if (InvokeRequired)
                BeginInvoke(action);
            else
                action();
        }

        /// <summary>
        /// Writes to the console and to the log box, so it must run on the UI thread. Line ends
        /// become "\r\n": "a\nb" gives "a\r\nb", and "a\r\nb" first becomes "a\r\r\nb" and then
        /// "a\r\nb" again.
        /// </summary>
        void Log(string text)
        {
            string line = DateTime.Now.ToString("HH:mm:ss.fff") + "  " + text;
            Console.WriteLine(line);
            m_Log.AppendText(line.Replace("\n", "\r\n").Replace("\r\r", "\r") + "\r\n");
        }

        static XmlDocument Parse(string xml)
        {
            try
            {
                // With no resolver, no DTD or external entity is fetched. Any parse error gives
                // null.
                XmlDocument doc = new XmlDocument { XmlResolver = null };
                doc.LoadXml(xml);
                return doc;
            }
            catch (Exception) { return null; }
        }

        /// <summary>
        /// Returns the first element in document order with that local name, in any namespace; null
        /// for null or unparsable XML.
        /// </summary>
        static XmlElement FirstElement(string xml, string localName)
        {
            XmlDocument doc = xml != null ? Parse(xml) : null;
            return doc == null ? null : doc.GetElementsByTagName("*").Cast<XmlElement>().FirstOrDefault(e => e.LocalName == localName);
        }

        /// <summary>
        /// The names are tried in the order given, and the first one present wins whatever its
        /// prefix. For example, label, name, descriptor on an element with name="X" and
        /// descriptor="Y" gives "X". Gives "" for a null element or when none is present.
        /// </summary>
        static string Attribute(XmlElement el, params string[] localNames)
        {
            if (el != null)
                foreach (string name in localNames)
                    foreach (XmlAttribute a in el.Attributes)
                        if (a.LocalName == name)
                            return a.Value;
            return "";
        }
    }
}
