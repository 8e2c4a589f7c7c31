/*
 * Compile-time string keys: error result fields, such as those HandleOnReceivedError reads from
 * native JSON, plus generic result and label strings and billing field names.
 */
namespace   Ixdalor.Core.Base.Common
{
	internal class StringConst
	{
		//Error Result
		public const string errorCode = "errorCode";
		public const string description = "description";
		public const string failingUrl = "failingUrl";
		public const string message = "message";
		public const string error = "error";
		public const string success = "success";
		public const string url = "url";	
		public const string result = "result";
		/// <summary>
		/// ok and cancel hold the labels OK and Cancel rather than their own key names.
		/// </summary>
		public const string ok = "OK";
		public const string cancel = "Cancel";
		
		public const string billing_method = "billing_method";
		public const string billing_transaction_id = "billing_transaction_id";
		public const string billing_quantity = "billing_quantity";
		public const string billing_product_id = "billing_product_id";
		public const string billing_price = "billing_price";
		public const string billing_price_locale = "billing_price_locale";
		public const string billing_formatted_price = "billing_formatted_price";
	}
}
