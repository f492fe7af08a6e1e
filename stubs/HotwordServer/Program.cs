// 替身：语音识别服务的热词接口（/proxy/api/v1/hotword），热词列表只保存在内存中。
// 在 127.0.0.1 上监听参数给出的端口（默认 8090），每个请求打印一行：方法、路径、状态码。
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json.Linq;

namespace HotwordServer
{
    public class HotwordServer
    {
        private const string BasePath = "/proxy/api/v1/hotword";
        private readonly HttpListener listener = new HttpListener();

        /// <summary>
        /// 保存的热词列表，键为 id
        /// </summary>
        public ConcurrentDictionary<string, JObject> Lists { get; } = new ConcurrentDictionary<string, JObject>();

        public HotwordServer(int port)
        {
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        }

        public void Start()
        {
            listener.Start();
            new Thread(Listen) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            listener.Close();
        }

        private void Listen()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                ThreadPool.QueueUserWorkItem(o => Handle(context));
            }
        }

        private void Handle(HttpListenerContext context)
        {
            string method = context.Request.HttpMethod;
            string path = context.Request.Url.AbsolutePath;
            string body;
            using (StreamReader reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
            {
                body = reader.ReadToEnd();
            }
            int status = 404;
            string answer = "";
            JObject list;
            if (path == BasePath && (method == "POST" || method == "PUT"))
            {
                list = JObject.Parse(body);
                string id = method == "POST" ? Guid.NewGuid().ToString("N") : (string)list["Id"] ?? "";
                if (method == "POST" || Lists.ContainsKey(id))
                {
                    list["Id"] = id;
                    Lists[id] = list;
                    status = 200;
                    answer = new JObject { ["id"] = id }.ToString();
                }
            }
            else if (path.StartsWith(BasePath + "/"))
            {
                string id = path.Substring(BasePath.Length + 1);
                if (method == "GET" && Lists.TryGetValue(id, out list))
                {
                    status = 200;
                    answer = list.ToString();
                }
                else if (method == "DELETE" && Lists.TryRemove(id, out list))
                {
                    status = 200;
                }
            }
            Console.WriteLine(method + " " + path + " " + status);
            byte[] bytes = Encoding.UTF8.GetBytes(answer);
            context.Response.StatusCode = status;
            context.Response.ContentType = "application/json";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }
    }

    static class Program
    {
        static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8090;
            new HotwordServer(port).Start();
            Console.WriteLine("热词服务替身在 127.0.0.1:" + port + " 上运行");
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
