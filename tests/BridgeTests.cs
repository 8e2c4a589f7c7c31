using System;
using System.Collections.Generic;
using Ixdalor.Core.Base.Bridge;
using Ixdalor.Core.Base.Common;
using Ixdalor.Core.Base.Util;
using UnityEngine;
using Xunit;

namespace Ixdalor.Tests
{
    public class BridgeTests : SdkTest
    {
        [Fact]
        public void CommandReachesTheEditorHandler()
        {
            var command = new Command("CmdTest");
            command.AddParam("key", "value");
            string sent = null;
            command.ExecuteInEditor = json => { sent = json; return new CommandResult { retCode = CommandResult.SUCCESS, retValue = "answer" }; };
            CommandResult result = command.Execute("Method");
            Assert.Equal("answer", result.retValue);
            var map = JSONUtil.Deserialize(sent);
            Assert.Equal("CmdTest", map[Name.commandKey]);
            Assert.Equal("Method", DicUtil.GetStr(DicUtil.GetDic(map, Name.jsonparam), Name.callMethod, null));
        }

        [Fact]
        public void HandlerFailuresComeBackAsRetCodeNine()
        {
            var command = new Command("CmdTest");
            command.ExecuteInEditor = json => throw new InvalidOperationException("native failure");
            CommandResult result = command.Execute();
            Assert.Equal(9, result.retCode);
            Assert.Contains("native failure", result.retValue);

            Application.platform = RuntimePlatform.WebGLPlayer;
            result = new Command("CmdTest").Execute();
            Assert.Equal(9, result.retCode);
            Assert.Contains("Illegal state exception in development.", result.retValue);
        }

        [Fact]
        public void WebViewCallbacksRaiseTheirEventsAndDestroySendsDestroy()
        {
            var events = new List<string>();
            WebViewObj webView = WebViewObj.GetWebViewObj(Name.CmdWebView, "web");
            webView.OnPageStarted += uri => events.Add("started " + uri);
            webView.OnShouldOverrideUrl += uri => events.Add("override " + uri);
            webView.OnPageFinished += uri => events.Add("finished " + uri);
            webView.OnReceivedError += (code, description, uri) => events.Add("error " + code + " " + description + " " + uri);
            webView.OnDismiss += () => events.Add("dismissed");
            webView.SendBridgeObj(Name.HandleOnPageStarted, "http://example.test/a");
            webView.SendBridgeObj(Name.HandleOnShouldOverrideUrl, "http://example.test/b");
            webView.SendBridgeObj(Name.HandleOnPageFinished, "http://example.test/c");
            webView.SendBridgeObj(Name.HandleOnReceivedError, "{\"errorCode\":-2,\"description\":\"host lookup\",\"failingUrl\":\"http://example.test/d\"}");
            webView.SendBridgeObj(Name.HandleOnReceivedError, "{\"errorCode\":-6}");
            webView.SendBridgeObj("HandleOnDismis");
            Assert.Equal(new[] { "started http://example.test/a", "override http://example.test/b", "finished http://example.test/c",
                "error -2 host lookup http://example.test/d", "error -6  ", "dismissed" }, events);

            DashboardObj dashboard = DashboardObj.GetDashboradObj(Name.CmdDashboardView, "dashboard");
            dashboard.OnPageFinished += uri => events.Add("dashboard " + uri);
            dashboard.SendBridgeObj(Name.HandleOnPageFinished, "http://example.test/e");
            Assert.Equal("dashboard http://example.test/e", events[events.Count - 1]);

            MLog.VERBOSE = true;
            GameObject.Destroy(webView.gameObject);
            GameObject.Destroy(dashboard.gameObject);
            Assert.Contains("Command.Execute CmdWebView json={\"commandKey\":\"CmdWebView\",\"callerGameObjName\":\"" + webView.name, Output);
            Assert.Contains("\"callerMethod\":\"Destroy\"", Output);
            Assert.Contains("Command.Execute CmdDashboardView", Output);
            Assert.Null(GameObject.Find(webView.name));
        }

        [Fact]
        public void AlertDialogAppearsTakesTheBackKeyAndDismisses()
        {
            var events = new List<string>();
            AlertDialogObj dialog = AlertDialogObj.GetAlertDialogObj(Name.CmdAlertDialog, "alert");
            dialog.OnAlertAppear += () => events.Add("appeared");
            dialog.OnAlertDismiss += message => events.Add("dismissed " + message);
            dialog.OnBackPressed += () => events.Add("back");
            dialog.SendBridgeObj("HandleOnAlertAppear");
            Assert.True(dialog.Visible);
            Assert.True(ViewLayerManager.HandleOnBackPressed());
            dialog.SendBridgeObj(Name.HandleOnAlertDismiss, "ok");
            Assert.False(dialog.Visible);
            Assert.Equal(new[] { "appeared", "back", "dismissed ok" }, events);
        }

        [Fact]
        public void BackKeyGoesToTheFrontVisibleViewOnly()
        {
            var pressed = new List<string>();
            WebViewObj back = WebViewObj.GetWebViewObj(Name.CmdWebView, "back");
            WebViewObj front = WebViewObj.GetWebViewObj(Name.CmdWebView, "front");
            back.OnBackPressed += () => pressed.Add("back");
            front.OnBackPressed += () => pressed.Add("front");
            back.Visible = true;
            front.Visible = true;
            Assert.False(back.Visible);
            ViewLayerManager.HandleOnBackPressed();
            front.Visible = false;
            ViewLayerManager.HandleOnBackPressed();
            Assert.Equal(new[] { "front", "back" }, pressed);
            back.Visible = false;
        }
    }
}
