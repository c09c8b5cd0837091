using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Jigfdt.Fdt100;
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
}
