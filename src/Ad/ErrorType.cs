namespace Ixdalor.Ad
{
    /// <summary>
    /// エラーの種別
    /// </summary>
    public enum ErrorType
    {
        INTERNAL_ERROR,
        INVALID_REQUEST,
        NETWORK_ERROR,
        NO_FILL,
        SERVER_ERROR,
    }
}
