// The VIP membership's coin and score multipliers.
public class VipSystem
{
    static VipSystem single;

    /// <summary>
    /// The coin ratio of a VIP member, shown in the VIP reward texts.
    /// </summary>
    const int vipCoinMultiRatio = 2;

    public static VipSystem Sington()
    {
        if (single == null)
        {
            single = new VipSystem();
        }
        return single;
    }

    public int GetCoinMultiRatio(bool showVip = false)
    {
        return vipCoinMultiRatio;
    }

    /// <summary>
    /// The user data (GDEUserDataData) keeps no VIP membership and none can be bought, so no player is VIP
    /// and the ratios applied now are 1.
    /// </summary>
    public int NowCoinMultiRatio()
    {
        return 1;
    }

    public float NowScoreRatioValue()
    {
        return 1f;
    }
}
