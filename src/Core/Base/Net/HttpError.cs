/*
 * Integer status codes used by the client, mixing HTTP codes with 0 for internal failures and
 * -9000 for network failures, plus an object pairing a code with its description.
 */
namespace Ixdalor.Core.Base.Net{

    public class HttpError{
        public const int SUCCESS = 200;
        public const int INTERNAL_SDK_ERROR = 0;
        public const int NETWORK_CONNECT_ERROR = -9000;
        public const int SERVER_ERROR = 400;
        public const int REQUEST_TIMEOUT = 408;

        public enum ErrorCode {
            UnkownErrorCode = -1
        }

        public int Code = -1;
        public string Description;
        public HttpError( int code, string description ) {
            this.Code = code;
            this.Description = description;
        }
    }
}
