using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading;
using Jigfdt.Fdt100;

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
}
