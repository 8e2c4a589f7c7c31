/*
 * Reads server URLs by element name from the app config XML; every property access reloads the
 * file, and a missing element gives an empty string.
 */
using System.Xml;
using Ixdalor.Core.Base.Common;

namespace Ixdalor.Core.Base.Config
{
	// the server URLs of the app config file (Const.BRIDAFEN_APP_CONFIG)
	public class URLConfig
	{
		public static string PF_API_DOMAIN_SSL_URL_v203 {
			get { return Read("PF_API_DOMAIN_SSL_URL_v203"); }
		}

		public static string ANALYTICS_URL {
			get { return Read("ANALYTICS_URL"); }
		}

		internal static string Read(string elementName)
		{
			XmlDocument config = new XmlDocument();
			config.Load(Const.BRIDAFEN_APP_CONFIG);
			// A bare element name matches only a direct child of the root element.
			XmlNode node = config.DocumentElement.SelectSingleNode(elementName);
			return node == null ? string.Empty : node.InnerText.Trim();
		}
	}
}
