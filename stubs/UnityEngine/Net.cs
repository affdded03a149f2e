// Stand-in for the Unity engine (UnityEngine): not Unity; it lets the project's code run here.
using System;
using System.IO;
using System.Net;
using System.Threading;

namespace UnityEngine.Networking
{
    // A real HTTP GET on a pool thread; the operation is seen done on a later frame.
    public class UnityWebRequest
    {
        sealed class WebOp : AsyncOperation
        {
            internal volatile bool m_Finished;
            internal override void Poll() { if (m_Finished) { progress = 1f; isDone = true; } }
        }

        public string url { get; set; }
        public DownloadHandler downloadHandler { get; } = new DownloadHandler();
        public bool isNetworkError { get; private set; }
        public string error { get; private set; }
        public long responseCode { get; private set; }

        public static UnityWebRequest Get(string uri) { return new UnityWebRequest { url = uri }; }

        public AsyncOperation Send()
        {
            WebOp op = new WebOp();
            EngineHost.s_Ops.Add(op);
            ThreadPool.QueueUserWorkItem(_ =>
            {
                try
                {
                    // An HTTP error status is read like a success and leaves error null, unlike
                    // Unity, which sets error for it.
                    try { using (HttpWebResponse r = (HttpWebResponse)WebRequest.Create(url).GetResponse()) Read(r); }
                    catch (WebException e) when (e.Response is HttpWebResponse r) { using (r) Read(r); }
                }
                catch (Exception e) { isNetworkError = true; error = e.Message; }
                finally { op.m_Finished = true; }
            });
            return op;
        }

        void Read(HttpWebResponse r)
        {
            responseCode = (long)r.StatusCode;
            using (StreamReader s = new StreamReader(r.GetResponseStream())) downloadHandler.text = s.ReadToEnd();
        }
    }

    public class DownloadHandler
    {
        public string text { get; internal set; }
    }
}
