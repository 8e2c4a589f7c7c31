using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Ixdalor.Core.Base.Common;
using Ixdalor.Core.Base.Net;
using Xunit;

namespace Ixdalor.Tests
{
    public class NetTests : SdkTest
    {
        // answers each request with the status its query names, echoing method, content type and body
        private static string StartEchoServer()
        {
            int port = FreePort();
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            Task.Run(async () => {
                while (true) {
                    var context = await listener.GetContextAsync();
                    string body = new StreamReader(context.Request.InputStream).ReadToEnd();
                    string status = context.Request.QueryString["status"];
                    context.Response.StatusCode = status == null ? 200 : int.Parse(status);
                    using (var writer = new StreamWriter(context.Response.OutputStream)) {
                        writer.Write(context.Request.HttpMethod + " " + context.Request.ContentType + " " + body);
                    }
                }
            });
            return "http://127.0.0.1:" + port + "/";
        }

        private static string Request(Action<HttpClient> send, int timeout = 0)
        {
            string result = null;
            HttpClient client = HttpClient.Create();
            client.TimeoutInterval = timeout;
            client.OnSuccess += (status, content) => result = "ok " + status + " " + content;
            client.OnError += (status, content) => result = "error " + status + " " + content;
            send(client);
            RunFrames();
            return result;
        }

        [Fact]
        public void HttpClientGetsAndPosts()
        {
            string url = StartEchoServer();
            Assert.Equal("ok 200 GET  ", Request(c => c.Get(url)));
            Assert.Equal("ok 200 POST  a=1&b=x%26y%3Dz%2B%20w&", Request(c => c.Post(url, new Dictionary<string, object> { { "a", 1 }, { "b", "x&y=z+ w" } })));
            Assert.Equal("ok 200 POST application/json; charset=utf-8 {\"a\":1}", Request(c => c.PostJSON(url, new Dictionary<string, object> { { "a", 1 } })));
        }

        [Fact]
        public void HttpClientReportsStatusConnectionAndTimeoutErrors()
        {
            Assert.Equal("error 503 503 Service Unavailable", Request(c => c.Get(StartEchoServer() + "?status=503")));
            Assert.StartsWith("error -9000 Connection refused", Request(c => c.Get(ClosedUrl())));

            var silent = new TcpListener(IPAddress.Loopback, 0);
            silent.Start();
            string url = "http://127.0.0.1:" + ((IPEndPoint)silent.LocalEndpoint).Port + "/";
            Assert.Equal("error 408 " + url + " request timed out. TimeoutInterval=1", Request(c => c.Get(url), 1));
            silent.Stop();
        }

        [Fact]
        public void UrlHelpersEncodeAndParseQueries()
        {
            var parameters = new Dictionary<string, string> { { "q", "a b&c" }, { "n", "1" } };
            Assert.Equal("q=a%20b%26c&n=1", HttpUtils.Encode(parameters));
            Assert.Equal("http://host/path?q=a%20b%26c&n=1", HttpUtils.GetUrl("http://host", "/path", parameters));
            Assert.Equal(parameters, HttpUtils.ParseQuery("q=a+b%26c&n=1"));
            Assert.Empty(HttpUtils.ParseQuery(""));
            Assert.Equal(new Dictionary<string, string> { { "k", "YQ==" }, { "flag", "" } }, HttpUtils.ParseQuery("k=YQ==&&flag&"));
        }

        [Fact]
        public void MLogWritesEachEnabledLevel()
        {
            MLog.d("hidden");
            MLog.setDebugLogEnabled(true);
            MLog.df("debug {0}", 1);
            MLog.ifo("info {0}", 2);
            MLog.w("warn");
            MLog.ef("error {0}", 3);
            Assert.Equal("[DEBUG] debug 1\n[INFO]  info 2\n[WARN] warn\n[ERROR] error 3\n", Output);
        }
    }
}
