/// <summary>
/// Whether rewarded-ad options are offered at all; when false, watch-ad unlocks and the daily
/// bonus ad step are skipped.
/// </summary>
public static class AdAllowableControl
{
    public static bool adAllowable = true;
}
