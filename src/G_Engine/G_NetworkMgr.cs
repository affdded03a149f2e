/*
 * Sends HTTP requests from a singleton MonoBehaviour and passes each response to a caller's
 * callback. HttpGet is a coroutine built on UnityWebRequest that parses a status-200 body with
 * LitJson. SendHttpGet and SendHttpPost build an HttpWebRequest through GetWebRequest and hand it
 * to GetResponseStreamByHttpWebRequest, which reads the body as text using the shared m_Encoding.
 * That path calls GetRequestStream and GetResponse directly, so it runs on the calling thread and
 * the callback fires before the Send method returns.
 */
using System;
using System.IO;
using System.Collections;
using System.Text;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using UnityEngine.Networking;
using LitJson;


namespace G_Engine
{
    /// <summary>
    /// 网络管理
    /// </summary>
    public class G_NetworkMgr : G_MonoSingleton<G_NetworkMgr>
    {
        /// <summary>
        /// 编码格式默认UTF8
        /// </summary>
        /// <value>The m_ encoding.</value>
        Encoding m_Encoding = Encoding.UTF8;

        /// <summary>
        /// 发送Http Get请求（协程），返回结果解析为Json
        /// </summary>
        /// <param name="url">URL</param>
        /// <param name="callback">回调函数</param>
        public IEnumerator HttpGet (string url, HttpCallback callback = null)
        {
            // Runs as a coroutine. Each outcome invokes the callback once: parsed JSON on status
            // 200, otherwise (or when the body is not JSON) null.
            UnityWebRequest request = UnityWebRequest.Get(url);
            yield return request.Send();
            // Stays null unless the status is 200 and the body parses as JSON, so the callback
            // cannot tell a network error, a non-200 status and a malformed body apart.
            JsonData jd = null;
            if(request.isNetworkError){
                UnityEngine.Debug.Log("request url: " + url + " error: " + request.error);
                // Waits one more frame; execution then falls through to the callback with jd still
                // null.
                yield return null;
            }
            else if (request.responseCode == 200) {
                string returnData = request.downloadHandler.text;
                try {
                    // A LitJson parse failure is swallowed here, leaving jd null.
                    jd = JsonMapper.ToObject (returnData);
                }
                catch (LitJson.JsonException) {
                }
            }
            if (callback != null)
                callback (jd);
        }

        /// <summary>
        /// 发送Http Get请求，不阻塞
        /// </summary>
        /// <param name="url">URL</param>
        /// <param name="callback">回调函数</param>
        public void SendHttpGet (string url, Action<string> callback)
        {
            try {
                HttpWebRequest httpWebRequest = GetWebRequest (url);
                httpWebRequest.Method = "GET";// 指定提交方式为Get   
                httpWebRequest.ContentType = "text/html;charset=UTF-8";
                // The response is read synchronously inside this call, so the callback has already
                // run when SendHttpGet returns.
                GetResponseStreamByHttpWebRequest (httpWebRequest, callback);
            }
            catch (Exception ex) {
                // Reached when building the request throws, or when reading it throws anything
                // other than a WebException; the callback then gets an empty string rather than
                // null.
                UnityEngine.Debug.LogError (ex.Message);
                if (callback != null)
                    callback (string.Empty);
            }
        }
        
        /// <summary>
        /// 发送Http Post请求，不阻塞
        /// </summary>
        /// <param name="url">URL地址</param>
        /// <param name="postDataStr">请求数据</param>
        /// <param name="callback">回调</param>
        public void SendHttpPost (string url, string postDataStr, Action<string> callback)
        {
            // Encodes the text with m_Encoding (UTF-8) and delegates to the byte overload.
            SendHttpPost (url, m_Encoding.GetBytes (postDataStr), callback);
        }
        public void SendHttpPost (string url, byte[] bytesPostData, Action<string> callback)
        {
            try {
                HttpWebRequest httpWebRequest = GetWebRequest (url);
                // A fresh container for each request; it collects cookies the server sets and is
                // passed on so the response's Cookies can be filled from it.
                CookieContainer cookieContainer = new CookieContainer ();
                httpWebRequest.CookieContainer = cookieContainer;
                httpWebRequest.Method = "POST";// 指定提交方式为POST  
                httpWebRequest.UserAgent = "Mozilla/4.0 (compatible; MSIE 7.0; Windows NT 5.2; .NET CLR 1.1.4322; .NET CLR 2.0.50727)";
                httpWebRequest.ContentType = "application/json";
                // Set before GetRequestStream, because HttpWebRequest rejects header changes once
                // the body stream is open.
                httpWebRequest.ContentLength = bytesPostData.Length;// 请求Body长度
                httpWebRequest.Accept = "application/vnd.twitchtv.v3+json";
                httpWebRequest.Headers.Add( "Access-Control-Allow-Origin", "*");
                httpWebRequest.Headers.Add("deviceId", UnityEngine.SystemInfo.deviceUniqueIdentifier);
                // Disposing the stream finishes the body before the response is requested.
                using (Stream stream = httpWebRequest.GetRequestStream ())
                    stream.Write (bytesPostData, 0, bytesPostData.Length);

                GetResponseStreamByHttpWebRequest (httpWebRequest, callback, cookieContainer);
            }
            catch (Exception ex) {
                // Covers failures while connecting or writing the body, including a WebException
                // from GetRequestStream, which the response helper never sees; the callback gets
                // an empty string.
                UnityEngine.Debug.LogError (ex.Message);
                if (callback != null)
                    callback (string.Empty);
            }
        }

        private HttpWebRequest GetWebRequest (string url)
        {
            HttpWebRequest httpWebRequest = null;
            if (url.StartsWith ("https", StringComparison.OrdinalIgnoreCase)) {
                httpWebRequest = WebRequest.Create (url) as HttpWebRequest;
                // ServicePointManager is process-wide, so this replaces the certificate check for
                // every later HttpWebRequest, not only this one; CheckValidationResult accepts a
                // certificate only when there are no policy errors.
                ServicePointManager.ServerCertificateValidationCallback = new System.Net.Security.RemoteCertificateValidationCallback (CheckValidationResult);
                // HTTPS requests are sent as HTTP/1.0; plain http keeps the default version.
                httpWebRequest.ProtocolVersion = HttpVersion.Version10;
            }
            else {
                httpWebRequest = (HttpWebRequest)WebRequest.Create (url);
            }
            return httpWebRequest;
        }

        /// <summary>
        /// 由HttpWebRequest获取流
        /// </summary>
        /// <param name="request">请求</param>
        /// <param name="callback">回调</param>
        private void GetResponseStreamByHttpWebRequest (HttpWebRequest request, Action<string> callback, CookieContainer cookie = null)
        {
            Stream responseStream = null;
            StreamReader sr = null;
            string sr_Content = null;
            try {
                HttpWebResponse response = request.GetResponse () as HttpWebResponse;
                // Only the POST path passes a container; the response's cookie collection is
                // replaced with the container's cookies for the final response URI.
                if (cookie != null)
                    response.Cookies = cookie.GetCookies (response.ResponseUri);
                responseStream = response.GetResponseStream ();
                sr = new StreamReader (responseStream, m_Encoding);
                sr_Content = sr.ReadToEnd ();
            }
            catch (WebException wex) {
                // An HTTP error status such as 404 or 500 still carries a body, which is read and
                // returned just like a success. Other WebException statuses, such as timeouts,
                // leave sr_Content null.
                if (wex.Status == WebExceptionStatus.ProtocolError) {
                    responseStream = ((HttpWebResponse)wex.Response).GetResponseStream ();
                    sr = new StreamReader (responseStream, m_Encoding);
                    sr_Content = sr.ReadToEnd ();
                }
            }
            finally {
                if (sr != null)
                    sr.Close ();
                if (responseStream != null)
                    responseStream.Close ();
            }
            // Outcomes: the body text for any status the server answered with, or null after a
            // transport failure.
            if (callback != null)
                callback (sr_Content);
        }

        /// <summary>
        /// 检查证书
        /// </summary>
        bool CheckValidationResult (object sender, X509Certificate certificate, X509Chain chain, System.Net.Security.SslPolicyErrors errors)
        {
            return errors == System.Net.Security.SslPolicyErrors.None;
        }
    }
}
