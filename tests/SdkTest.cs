using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Ixdalor.Core.Base.Common;
using Ixdalor.Core.Base.Util;
using Ixdalor.Core.SDK;
using Ixdalor.Stubs;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Ixdalor.Tests
{
    // Each test: a fresh persistent data folder, the Linux player, the network up, the app config pointing at the
    // ad-server stand-in, and the console captured (the SDK logs and the stand-in prints its requests there).
    public abstract class SdkTest : IDisposable
    {
        /// <summary>
        /// Static field initializers run in textual order, so the port must be declared before
        /// server and ServerUrl.
        /// </summary>
        private static readonly int serverPort = FreePort();
        private static readonly AdServer server = new AdServer(serverPort);
        protected static readonly string ServerUrl = "http://127.0.0.1:" + serverPort;
        private readonly StringWriter output = new StringWriter();
        private readonly TextWriter console = Console.Out;

        protected SdkTest()
        {
            Application.platform = RuntimePlatform.LinuxPlayer;
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            // A new Guid folder per test means no files carry over between tests.
            Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "ixdalor-tests", Guid.NewGuid().ToString());
            Application.openedURLs.Clear();
            Application.isQuitRequested = false;
            MLog.setDebugLogEnabled(false);
            MLog.VERBOSE = false;
            WriteConfig("test-app", ServerUrl + "/rpc", ServerUrl + "/analytics");
            // The redirect comes after WriteConfig, so anything Platform.Initialize prints is not
            // in Output.
            Console.SetOut(output);
        }

        public void Dispose()
        {
            Console.SetOut(console);
        }

        protected static void WriteConfig(string appId, string rpcUrl, string analyticsUrl)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Const.BRIDAFEN_APP_CONFIG));
            File.WriteAllText(Const.BRIDAFEN_APP_CONFIG, "<config><appId>" + appId + "</appId><PF_API_DOMAIN_SSL_URL_v203>" + rpcUrl
                + "</PF_API_DOMAIN_SSL_URL_v203><ANALYTICS_URL>" + analyticsUrl + "</ANALYTICS_URL></config>");
            Platform.Initialize();
        }

        protected static int FreePort()
        {
            // Port 0 makes the OS choose an unused port. The listener is stopped so the caller can
            // bind that port itself.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        protected static string ClosedUrl()
        {
            // Nothing listens on the just-released port, which gives a URL that should refuse
            // connections.
            return "http://127.0.0.1:" + FreePort();
        }

        protected static void RunFrames()
        {
            Engine.RunFrames(20);
        }

        protected string Output
        {
            get { return output.ToString(); }
        }

        // the JSON bodies that the stand-in received on a path, in order
        protected List<Dictionary<string, object>> Received(string path)
        {
            string prefix = "[AdServer] POST " + path + " ";
            // For example, Received("/rpc") keeps lines starting "[AdServer] POST /rpc " and
            // parses the rest as JSON. The trailing space excludes "/rpc2".
            return Output.Split('\n').Where(line => line.StartsWith(prefix))
                .Select(line => JSONUtil.Deserialize(line.Substring(prefix.Length))).ToList();
        }
    }
}
