// Stand-in for the Ixdalor ad servers, written for this repository from the SDK's calls: the JSON-RPC
// endpoint (/rpc: app.fireInstall, app.fireCustomEvent, promotion.fireClick) and the analytics endpoint
// (/analytics). It prints each request and answers from what the request carries.
// Usage: dotnet run --project stubs/AdServer -- PORT
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading.Tasks;

namespace Ixdalor.Stubs
{
    public class AdServer
    {
        private readonly HttpListener listener = new HttpListener();

        public static void Main(string[] args)
        {
            new AdServer(int.Parse(args[0]));
            Console.WriteLine("AdServer stand-in listening on 127.0.0.1:" + args[0]);
            Task.Delay(-1).Wait();
        }

        public AdServer(int port)
        {
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            Task.Run(Serve);
        }

        public void Stop()
        {
            listener.Close();
        }

        private async Task Serve()
        {
            while (listener.IsListening) {
                HttpListenerContext context;
                try {
                    context = await listener.GetContextAsync();
                } catch (Exception) {
                    return;
                }
                string body = new StreamReader(context.Request.InputStream).ReadToEnd();
                Console.WriteLine("[AdServer] " + context.Request.HttpMethod + " " + context.Request.Url.AbsolutePath + " " + body);
                int status = 200;
                string answer;
                switch (context.Request.Url.AbsolutePath) {
                    case "/rpc":
                        answer = JsonRpc(body, "http://" + context.Request.Url.Authority);
                        break;
                    case "/analytics":
                        status = IsJson(body) ? 200 : 400;
                        answer = status == 200 ? "{}" : "{\"error\":\"body is not JSON\"}";
                        break;
                    default:
                        status = 404;
                        answer = "{\"error\":\"not found\"}";
                        break;
                }
                byte[] bytes = Encoding.UTF8.GetBytes(answer);
                context.Response.StatusCode = status;
                context.Response.ContentType = "application/json";
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        private static bool IsJson(string body)
        {
            try {
                JsonNode.Parse(body);
                return true;
            } catch (JsonException) {
                return false;
            }
        }

        private static string JsonRpc(string body, string baseUrl)
        {
            JsonObject request;
            try {
                request = JsonNode.Parse(body).AsObject();
            } catch (Exception) {
                return Answer(null, "error", Error(-32700, "Parse error"));
            }
            JsonNode id = request["id"]?.DeepClone();
            JsonObject parameters = request["params"] as JsonObject ?? new JsonObject();
            string appId = (string)parameters["appId"];
            string method = (string)request["method"];
            if (string.IsNullOrEmpty(appId)) {
                return Answer(id, "error", Error(-32602, "appId is missing"));
            }
            switch (method) {
                case "app.fireInstall":
                    string trackingUrl = baseUrl + "/track?appId=" + Uri.EscapeDataString(appId)
                        + "&duid=" + Uri.EscapeDataString((string)parameters["duid"] ?? string.Empty);
                    return Answer(id, "result", new JsonObject {
                        ["isLaunchBrowser"] = (bool?)parameters["isFirstLaunch"] ?? false,
                        ["trackingUrl"] = trackingUrl
                    });
                case "app.fireCustomEvent":
                    return Answer(id, "result", new JsonObject());
                case "promotion.fireClick":
                    string url = baseUrl + "/landing?adId=" + Uri.EscapeDataString((string)parameters["adId"] ?? string.Empty)
                        + "&campaignId=" + Uri.EscapeDataString((string)parameters["campaignId"] ?? string.Empty);
                    return Answer(id, "result", new JsonObject { ["url"] = url });
                default:
                    return Answer(id, "error", Error(-32601, "Method not found: " + method));
            }
        }

        private static JsonObject Error(int code, string message)
        {
            return new JsonObject { ["code"] = code, ["message"] = message };
        }

        private static string Answer(JsonNode id, string member, JsonNode value)
        {
            return new JsonObject { ["jsonrpc"] = "2.0", ["id"] = id, [member] = value }.ToJsonString();
        }
    }
}
