using Ixdalor.Core.Base.Util;

namespace Ixdalor.Ad
{
    /// <summary>
    /// Ixdalor Ad APIから取得する広告データ
    /// </summary>
    public class AdData
    {
        /// <summary> adType, id, campaignId, frameId, trackingId </summary>
        public SerializableHashtable responseData;
    }
}
