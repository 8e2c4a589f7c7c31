/*
 * Converts between string dictionaries and URL query strings, and joins a base URL, an endpoint
 * path and an encoded query.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using Ixdalor.Core.Base.Util;

namespace Ixdalor.Core.Base.Net {
    public class HttpUtils {

        public static Dictionary<string, string> ParseQuery(string query) {
            if ( string.IsNullOrEmpty( query) ) {
                return new Dictionary<string, string>();
            }

            // Splits on '&' while dropping empty parts, then on the first '=' only; "a=1&b&c=x=y"
            // gives a:"1", b:"", c:"x=y". A repeated key makes ToDictionary throw.
            return query.Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries)
                .Select( part => part.Split(new[] { '=' }, 2))
                .ToDictionary( split => WWW.UnEscapeURL(split[0]), split => split.Length > 1 ? WWW.UnEscapeURL(split[1]) : string.Empty);
        }
        
        public static string Encode(Dictionary<string, string> parameters) {

            if (parameters == null) {
                return string.Empty;
            }

            // Only values are escaped and keys go in as given; a null dictionary yields an empty
            // string.
            return string.Join(
                "&", 
                parameters.Select( x => x.Key + "=" + WWW.EscapeURL(x.Value)).ToArray()
            );
        }

        public static string GetUrl(string baseUrl, string endpointPath, Dictionary<string,string> parameters = null) {
            string query = Encode(parameters);

            // The "?" is appended even when the query is empty, so GetUrl("B", "/p") returns
            // "B/p?".
            StringBuilder sb = new StringBuilder(baseUrl);
            return sb.Append(endpointPath)
                .Append("?")
                .Append(query)
                .ToString();
        }
    }
}
