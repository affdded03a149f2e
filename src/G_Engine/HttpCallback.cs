using LitJson;

namespace G_Engine
{
    /// <summary>
    /// Http请求回调. Receives the parsed reply, or null when the request failed.
    /// </summary>
    public delegate void HttpCallback(JsonData jsonData);
}
