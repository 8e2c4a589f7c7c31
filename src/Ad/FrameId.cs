/*
 * The letters A to Z take enum values 0 to 25 in order, and INVALID follows as 26.
 */
namespace Ixdalor.Ad
{
    /// <summary>
    /// Frame Codeの文字
    /// </summary>
    public enum FrameId
    {
        A,
        B,
        C,
        D,
        E,
        F,
        G,
        H,
        I,
        J,
        K,
        L,
        M,
        N,
        O,
        P,
        Q,
        R,
        S,
        T,
        U,
        V,
        W,
        X,
        Y,
        Z,
        INVALID
    }
}
