/*
 * Sends GET, DELETE, POST and PUT requests through one shared HttpClient and turns each outcome
 * into an HttpResponse instead of letting it throw. The four public methods only build an
 * HttpRequestMessage, and POST and PUT send their JSON body as UTF-8 application/json. All four go
 * through Send, which awaits the reply, reads its body as text and marks a 2xx status as success.
 * Any exception from sending or reading becomes an error result whose message holds the exception
 * text and whose code stays at its default of 0.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace CommonTools
{
    /// <summary>
    /// 请求的结果：2xx 为 success，其它状态或没有应答为 error
    /// </summary>
    public class HttpResponse
    {
        public enum Type
        {
            success,
            error
        }

        public HttpStatusCode code { get; set; }

        public Type type { get; set; }

        /// <summary>
        /// 应答的内容，没有应答时为异常信息
        /// </summary>
        public string message { get; set; }
    }

    /// <summary>
    /// 发送 HTTP 请求
    /// </summary>
    public static class HttpHelper
    {
        /// <summary>
        /// One client serves every call, so connections can be reused across requests.
        /// </summary>
        private static readonly HttpClient client = new HttpClient();

        public static Task<HttpResponse> GetHttpRequest(string url)
        {
            return Send(new HttpRequestMessage(HttpMethod.Get, url));
        }

        public static Task<HttpResponse> DeleteHttpRequest(string url)
        {
            return Send(new HttpRequestMessage(HttpMethod.Delete, url));
        }

        public static Task<HttpResponse> PostHttpRequestJson(string url, string json)
        {
            return Send(new HttpRequestMessage(HttpMethod.Post, url) { Content = new StringContent(json, Encoding.UTF8, "application/json") });
        }

        public static Task<HttpResponse> PutHttpRequestJson(string url, string json)
        {
            return Send(new HttpRequestMessage(HttpMethod.Put, url) { Content = new StringContent(json, Encoding.UTF8, "application/json") });
        }

        private static async Task<HttpResponse> Send(HttpRequestMessage request)
        {
            try
            {
                // A non-2xx status does not throw here, so callers must check type; message still
                // carries the reply body.
                using (HttpResponseMessage response = await client.SendAsync(request))
                {
                    return new HttpResponse
                    {
                        code = response.StatusCode,
                        type = response.IsSuccessStatusCode ? HttpResponse.Type.success : HttpResponse.Type.error,
                        message = await response.Content.ReadAsStringAsync()
                    };
                }
            }
            catch (Exception ex)
            {
                //连接被拒绝、超时等，没有应答
                return new HttpResponse { type = HttpResponse.Type.error, message = ex.Message };
            }
        }
    }
}
