/*
 * Sends a single GET, form-encoded POST or JSON POST through Unity's WWW and reports the outcome
 * through the OnSuccess or OnError events. Create builds a new GameObject carrying the component.
 * Get, Post or PostJSON then go through Execute, which fills Headers and body, builds the WWW and
 * hands it to a coroutine. That coroutine arms a timer, waits for the response, derives a status
 * code and raises an event, then disposes the request and destroys its own GameObject, so each
 * instance serves one request. Subscribe to the events before calling a request method.
 */
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Ixdalor.Core.Base.Common;
using Ixdalor.Core.Base.Util;

namespace Ixdalor.Core.Base.Net {

    public class HttpClient : MonoBehaviour {

        public enum RequestType {
            GET,
            POST,
            POST_JSON
        }

        public delegate void ResponseOnSuccessDelegate(int status, string content);
        public event ResponseOnSuccessDelegate OnSuccess;
        public delegate void ResponseOnErrorDelegate(int status, string content);
        public event ResponseOnErrorDelegate OnError;

        private const string USER_AGENT = "User-Agent";
        private const string CONTENT_TYPE = "Content-Type";
        private const int DEFAULT_HTTP_TIMEOUT_INTERVAL = 15; //(sec)

        public static string DefaultUserAgent { get; set; }
        public string UserAgent { get; set; }
        public string ContentType { get; set; }
        public int TimeoutInterval { get; set; }
        public Hashtable Headers { get; set; }

        private WWW www;
        private UnityTimer unityTimer;
        private String body = string.Empty;

        /// <summary>
        /// Private so that instances come from AddComponent in Create, since Unity components are
        /// not built with new.
        /// </summary>
        private HttpClient() {
            //nop
        }

        public static HttpClient Create() {
            HttpClient obj = new GameObject().AddComponent<HttpClient>();
            // Names the GameObject from the type name plus its hash code; the destroy log at the
            // end prints this name.
            obj.name = typeof(HttpClient).Name + obj.GetHashCode();

            obj.Headers = new Hashtable();
            // The static default is copied only at creation, so changing DefaultUserAgent later
            // leaves existing clients unchanged.
            if (HttpClient.DefaultUserAgent != null) {
                obj.UserAgent = HttpClient.DefaultUserAgent;
            }
            return obj;
        }
        public void Get(string url) {
            Execute(RequestType.GET, url, null);
        }
        public void Post(string url, IDictionary<string,object> requestParams){
            Execute(RequestType.POST, url, requestParams);
        }
        public void PostJSON(string url, IDictionary<string,object> jsonParams) {
            Execute(RequestType.POST_JSON, url, jsonParams);
        }

        private void Execute(RequestType type, string url, IDictionary<string,object> requestParams) {
            if (MLog.isDebugLogEnabled()) {
                MLog.d( "==============================\tHTTP");

                MLog.d( type + " " + url);
            }

            // Hashtable.Add throws on a key already present, so Headers must not already hold a
            // User-Agent entry when UserAgent is set.
            if (this.UserAgent != null) {
                this.Headers.Add(USER_AGENT, this.UserAgent); 
            }

            switch(type) {
                case RequestType.GET:
                    this.www = new WWW(url, null, this.Headers);
                    break;
                case RequestType.POST:
                    if (requestParams != null) {
                        // Builds key=value& pairs with both sides URL-escaped; {a:1, b:2} gives
                        // "a=1&b=2&", keeping the trailing ampersand. With null parameters the
                        // body stays as it was, normally empty.
                        var sb = string.Empty;
                        foreach (var key in requestParams.Keys) {
                            sb = string.Format("{0}{1}={2}&", sb, WWW.EscapeURL(key), WWW.EscapeURL(Convert.ToString(requestParams[key])));
                        }
                        this.body = sb;
                    }                    
                    this.www = new WWW(url, System.Text.Encoding.UTF8.GetBytes(this.body), this.Headers);

                    break;
                case RequestType.POST_JSON:
                    this.Headers.Add(CONTENT_TYPE, "application/json; charset=utf-8");

                    string jsonStr = JSONUtil.Serialize(requestParams);
                    this.body = jsonStr;
                    this.www = new WWW(url, System.Text.Encoding.UTF8.GetBytes(this.body), Headers);
                    break;
                default:
                    throw new Exception("not implements.");
            }

            if (MLog.isVerboseLogEnabled()) {
                MLog.v("Headers :");
                MLog.v( DicUtil.ToString(this.Headers) );
            }

            if (MLog.isDebugLogEnabled()) {
                MLog.d("body :");
                MLog.d( this.body );
            }

            this.startRequest(this.www);
        }

        /// <summary>
        /// An exception raised while starting the coroutine is logged and reported through OnError
        /// with status 0 (INTERNAL_SDK_ERROR) instead of reaching the caller.
        /// </summary>
        private void startRequest(WWW www) {
            try {
                StartCoroutine(WaitForRequest(www));

            }catch(Exception e) {
                MLog.ex(e);
                if (this.OnError != null) {
                    this.OnError.Invoke(HttpError.INTERNAL_SDK_ERROR, e.Message);
                }
            }
        }

        /// <summary>
        /// The timer lives on its own GameObject, so it is destroyed explicitly when this client
        /// goes away.
        /// </summary>
        void OnDestroy() {
            if (this.unityTimer != null) {
                Destroy(this.unityTimer.gameObject);
            }
        }

        IEnumerator WaitForRequest(WWW www) {
            // A TimeoutInterval of 0, the value of an unset int, falls back to 15.
            int timeout = (this.TimeoutInterval == 0)? DEFAULT_HTTP_TIMEOUT_INTERVAL :this.TimeoutInterval;
            // On expiry the callback reports 408 through OnError and disposes the request; setting
            // www to null changes the variable this iterator captured, so the null check after the
            // yield ends the coroutine without raising a second event.
            this.unityTimer = UnityTimer.GetInstance(gameObject, () => {
                if (this.OnError != null) {
                   this.OnError.Invoke(HttpError.REQUEST_TIMEOUT, www.url + " request timed out. TimeoutInterval=" + timeout);
                }
                www.Dispose();
                www = null;
            }, timeout);

            // Keeps the timer and this client alive across scene loads so a pending request can
            // still finish and clean up.
            DontDestroyOnLoad(this.unityTimer);
            this.unityTimer.StartTimer();

            try {
                DontDestroyOnLoad(this.gameObject);
                yield return www;

                if (www == null) {
                    yield break;
                }

                var resHeaders = www.responseHeaders;
                // Starts from 200 when WWW reports no error, otherwise -9000; only the error
                // branch below replaces it with the server's code, so OnSuccess always receives
                // 200.
                var status = string.IsNullOrEmpty(www.error) ? HttpError.SUCCESS : HttpError.NETWORK_CONNECT_ERROR;                
                try{
                    var statusLine = DicUtil.GetStr( resHeaders, "STATUS", string.Empty );

                    if (status != HttpError.SUCCESS) {
                        // On iOS the code is taken from the error text before its first colon,
                        // e.g. "404: Not Found" gives 404; a failed parse sets status to 0.
                        if ( Runtime.IsIOS() ) {
                            statusLine = www.error;
                            MLog.d("HTTP - statusLine    = " + statusLine );
                            if ( statusLine.Contains( ":" ) ) {
                                var arry = statusLine.Split(':');
                                int.TryParse(arry[0], out status);
                            }
                        } else {
                            // Elsewhere the status line comes from the STATUS response header, or
                            // from the header under key NULL when that is empty; its second
                            // space-separated token is the code, so "HTTP/1.1 500 Internal Server
                            // Error" gives 500.
                            if (string.IsNullOrEmpty ( statusLine ) ) {
                                statusLine = DicUtil.GetStr( resHeaders, "NULL", string.Empty );
                            }
                            MLog.d("HTTP - statusLine    = " + statusLine );
                            var arry = statusLine.Split(' ');
                            int.TryParse(arry[1], out status);
                        }
                    }
                }catch(System.Exception e){
                    // A status line without a space makes arry[1] throw; the exception is only
                    // logged and status keeps -9000.
                    MLog.w( e.Message );
                }


                string content = www.text;

                MLog.d( "HTTP - status    = " + status);
                MLog.d( "HTTP - response  = " +  content);

                if (string.IsNullOrEmpty (www.error) ) {
                    if (this.OnSuccess != null) {
                        this.OnSuccess.Invoke(status, content);
                    }
                }else{
                    MLog.e( "HTTP - error     = " + www.error);
                    // OnError receives the WWW error text instead of the response body.
                    content = www.error;

                    if (this.OnError != null) {
                        this.OnError.Invoke(status, content);
                    }
                }
            }finally {

                // Runs both when the response arrived and when the timeout nulled www, so the
                // request is not disposed twice, and the client's GameObject is removed
                // afterwards.
                if ( www != null) {
                    www.Dispose();
                }

                //Dispose
                if ( gameObject != null) {
                    MLog.d("Destroy " + gameObject.name);
                    Destroy(gameObject);
                }
            }
        }
    }
}
