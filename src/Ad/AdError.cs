/*
 * Turns an HttpError from the SDK's requests, or an SDK-internal failure message, into an
 * immutable error. Callers can switch on its type, and the code and message are kept for ToString.
 * CreateAdError picks the type from the HTTP code, while CreateInternalSDKError is for failures
 * that never reached the network.
 */
using Ixdalor.Core.Base.Net;

namespace Ixdalor.Ad
{
    /// <summary>
    /// エラー
    /// </summary>
    public class AdError
    {
        /// <summary>
        /// エラーの種別
        /// </summary>
        public enum Type
        {
            INTERNAL_ERROR,
            INVALID_REQUEST,
            NETWORK_ERROR,
            NO_FILL,
            SERVER_ERROR,
            JSON,
        }

        public Type ErrorType { get; private set; }
        private int code;
        private string message;

        private AdError(Type errorType, int code, string message)
        {
            ErrorType = errorType;
            this.code = code;
            this.message = message;
        }

        /// <summary>
        /// an error answer that came with HTTP 200 is a JSON(-RPC) error
        /// </summary>
        public static AdError CreateAdError(HttpError error)
        {
            // Any code that matches no branch below stays INTERNAL_ERROR, for example a status
            // under SERVER_ERROR that is neither SUCCESS, a connect error nor a timeout;
            // INVALID_REQUEST and NO_FILL are not chosen in this method.
            Type type = Type.INTERNAL_ERROR;
            if (error.Code == HttpError.SUCCESS) {
                type = Type.JSON;
            } else if (error.Code == HttpError.NETWORK_CONNECT_ERROR || error.Code == HttpError.REQUEST_TIMEOUT) {
                type = Type.NETWORK_ERROR;
            } else if (error.Code >= HttpError.SERVER_ERROR) {
                type = Type.SERVER_ERROR;
            }
            return new AdError(type, error.Code, error.Description);
        }

        public static AdError CreateInternalSDKError(string message)
        {
            return new AdError(Type.INTERNAL_ERROR, HttpError.INTERNAL_SDK_ERROR, message);
        }

        public override string ToString()
        {
            return string.Format("AdError type={0}, code={1}, message={2}", ErrorType, code, message);
        }
    }
}
