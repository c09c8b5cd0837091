using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using Jigfdt.Fdt100;
using SELBERO.PF.VIM3.Dtm;
using Xunit;

// WinForms under Mono (libgdiplus) is not safe with UIs built on several threads at once, and each UI test
// class closes the forms it opened: the test classes run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PFVim3Dtm.Tests
{
    /// <summary>A test frame's container: records every call the DTM makes back into the frame: { method, args… }.</summary>
    public class TestFrame : IFdtContainer, IDtmEvents, IFdtActiveX, IFdtActiveX2, IDtmSingleDeviceDataAccessEvents
    {
        public readonly ConcurrentQueue<string[]> Calls = new ConcurrentQueue<string[]>();

        void Add(params object[] parts) => Calls.Enqueue(parts.Select(p => Convert.ToString(p)).ToArray());

        /// <summary>Recorded calls whose method name is <paramref name="method"/>, arguments only.</summary>
        public string[][] Of(string method) =>
            Calls.Where(p => p[0] == method).Select(p => p.Skip(1).ToArray()).ToArray();

        /// <summary>Waits until <paramref name="method"/> has been called <paramref name="count"/> times (or the timeout passes).</summary>
        public string[][] WaitFor(string method, int count = 1, int timeoutMs = 10000)
        {
            var until = DateTime.UtcNow.AddMilliseconds(timeoutMs);
            while (Of(method).Length < count && DateTime.UtcNow < until) Thread.Sleep(20);
            return Of(method);
        }

        public void OnErrorMessage(string systemTag, string errorMessage) => Add(nameof(OnErrorMessage), systemTag, errorMessage);
        public void OnProgress(string systemTag, string title, short percent, bool show) => Add(nameof(OnProgress), systemTag, title, percent, show);
        public void OnPrint(string systemTag, string functionCall) => Add(nameof(OnPrint), systemTag, functionCall);
        public void OnInvokedFunctionFinished(string systemTag, string invokeId, bool success) => Add(nameof(OnInvokedFunctionFinished), systemTag, invokeId, success);
        public void OnPreparedToRelease(string systemTag) => Add(nameof(OnPreparedToRelease), systemTag);
        public void OnPreparedToReleaseCommunication(string systemTag) => Add(nameof(OnPreparedToReleaseCommunication), systemTag);
        public void OnOnlineStateChanged(string systemTag, bool online) => Add(nameof(OnOnlineStateChanged), systemTag, online);
        public void OnUploadFinished(string systemTag, bool success) => Add(nameof(OnUploadFinished), systemTag, success);
        public void OnDownloadFinished(string systemTag, bool success) => Add(nameof(OnDownloadFinished), systemTag, success);
        public void OnParameterChanged(string systemTag, string parameterXml) => Add(nameof(OnParameterChanged), systemTag, parameterXml);

        public bool OpenActiveXControlRequest(string systemTag, string functionCall) { Add(nameof(OpenActiveXControlRequest), systemTag, functionCall); return true; }
        public bool OpenDialogActiveXControlRequest(string systemTag, string functionCall) { Add(nameof(OpenDialogActiveXControlRequest), systemTag, functionCall); return true; }

        public void OnItemListResponse(string invokeId, string itemList) => Add(nameof(OnItemListResponse), invokeId, itemList);
        public void OnReadResponse(string invokeId, string itemList) => Add(nameof(OnReadResponse), invokeId, itemList);
        public void OnWriteResponse(string invokeId, string itemList) => Add(nameof(OnWriteResponse), invokeId, itemList);
    }

    /// <summary>What the test classes share: the DTM started as a frame starts it, and small converters.</summary>
    static class Fdt
    {
        /// <summary>new DtmMain; Environment2 with the frame; InitNew for the device type GetInformation reports (or
        /// <paramref name="deviceType"/>) unless <paramref name="init"/> is false; private dialogs; the channel to the device if given.</summary>
        public static DtmMain Start(TestFrame frame, IFdtCommunication channel = null, bool privateDialogs = true, bool init = true, string deviceType = null)
        {
            var dtm = new DtmMain();
            Assert.True(((IDtm2)dtm).Environment2("VIM3_1", frame, ""));
            if (init)
                Assert.True(((IDtm)dtm).InitNew(deviceType ?? DeviceType(dtm)));
            Assert.True(((IDtm)dtm).PrivateDialogEnabled(privateDialogs));
            if (channel != null)
                Assert.True(((IDtm)dtm).SetCommunication(channel));
            return dtm;
        }

        /// <summary>The fdt:DtmDeviceType that GetInformation reports, as an FDT document.</summary>
        public static string DeviceType(DtmMain dtm) =>
            "<FDT xmlns=\"x-schema:DTMParameterSchema.xml\" xmlns:fdt=\"x-schema:FDTDataTypesSchema.xml\">"
            + Doc(((IDtmInformation)dtm).GetInformation("")).SelectSingleNode("//*[local-name()='DtmDeviceType']").OuterXml + "</FDT>";

        /// <summary>A field of the object or of a base class, public or not.</summary>
        public static object Field(object o, string name)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (f != null) return f.GetValue(o);
            }
            return null;
        }

        public static XmlDocument Doc(string xml)
        {
            var doc = new XmlDocument();
            doc.LoadXml(xml);
            return doc;
        }

        public static byte[] Hex(string s) => Enumerable.Range(0, s.Length / 2).Select(i => Convert.ToByte(s.Substring(2 * i, 2), 16)).ToArray();

        public static string Hex(byte[] b) => b == null ? null : string.Concat(b.Select(x => x.ToString("X2")));

        /// <summary>Sets MONO_HELP_VIEWER to a script that records a line for each file it is asked to open; returns its log.</summary>
        public static string RecordHelp()
        {
            string dir = Path.Combine(Path.GetTempPath(), "vim3help" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string script = Path.Combine(dir, "viewer.sh"), log = Path.Combine(dir, "opened");
            File.WriteAllText(script, "#!/bin/sh\necho \"$@\" >> \"" + log + "\"\n");
            System.Diagnostics.Process.Start("chmod", "+x " + script).WaitForExit();
            Environment.SetEnvironmentVariable("MONO_HELP_VIEWER", script);
            return log;
        }
    }

    /// <summary>
    /// The user at the DTM's message boxes: answers each one that opens with <paramref name="answer"/> and keeps its text.
    /// </summary>
    sealed class User : IDisposable
    {
        public readonly ConcurrentQueue<string> Boxes = new ConcurrentQueue<string>();
        readonly Thread m_Thread;
        volatile bool m_Stop;

        public User(DialogResult answer)
        {
            var seen = new HashSet<Form>();
            m_Thread = new Thread(() =>
            {
                while (!m_Stop)
                {
                    Thread.Sleep(20);
                    Form[] forms;
                    try { forms = Application.OpenForms.Cast<Form>().ToArray(); }
                    catch (InvalidOperationException) { continue; }   // changed while read: look again
                    foreach (Form f in forms)
                    {
                        if (f.GetType().Name != "MessageBoxForm" || !f.IsHandleCreated || !seen.Add(f))
                            continue;
                        var text = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(f) as string;
                        Boxes.Enqueue(text ?? f.Text);
                        f.BeginInvoke((Action)(() => f.DialogResult = answer));
                    }
                }
            }) { IsBackground = true };
            m_Thread.Start();
        }

        public void Dispose() { m_Stop = true; m_Thread.Join(1000); }
    }

    /// <summary>What the UI tests share: a test body on a UI thread of its own, message pumping, finding and clicking controls.</summary>
    static class Ui
    {
        [ThreadStatic] static List<IDisposable> t_Disposables;

        /// <summary>Whether this is the thread of a test body run by <see cref="OnUiThread"/>.</summary>
        public static bool IsUiThread => t_Disposables != null;

        /// <summary>Disposes <paramref name="d"/> (a form, the user…) when the test body of this UI thread ends; returns it.</summary>
        public static T DisposeAtEnd<T>(T d) where T : IDisposable
        {
            t_Disposables.Add(d);
            return d;
        }

        /// <summary>Runs a test body on an STA thread of its own that owns its WinForms controls and disposes what it
        /// registered (only this test's forms: other classes run alongside); rethrows its failure.</summary>
        public static void OnUiThread(Action body)
        {
            Exception error = null;
            var thread = new Thread(() =>
            {
                t_Disposables = new List<IDisposable>();
                try { body(); }
                catch (Exception e) { error = e; }
                finally { foreach (IDisposable d in t_Disposables) d.Dispose(); t_Disposables.Clear(); }
            }) { IsBackground = true };
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            Assert.True(thread.Join(120000), "the UI thread did not finish");
            if (error != null)
                ExceptionDispatchInfo.Capture(error).Throw();
        }

        /// <summary>Processes window messages until the condition holds or the time is up; returns the condition.</summary>
        public static bool Pump(Func<bool> until, int timeoutMs = 20000)
        {
            var end = DateTime.UtcNow.AddMilliseconds(timeoutMs);
            while (true)
            {
                Application.DoEvents();
                if (until()) return true;
                if (DateTime.UtcNow > end) return false;
                Thread.Sleep(20);
            }
        }

        /// <summary>The control and all below it.</summary>
        public static IEnumerable<Control> All(Control c) => new[] { c }.Concat(c.Controls.Cast<Control>().SelectMany(All));

        public static Control Find(Control root, string name) => All(root).First(c => c.Name == name);

        /// <summary>The user clicks the control.</summary>
        public static void Click(Control c) =>
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { EventArgs.Empty });

        /// <summary>The user clicks the control of that name below <paramref name="root"/> (a button of a display).</summary>
        public static void Click(Control root, string name) => Click(Find(root, name));
    }
}
