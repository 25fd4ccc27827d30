/// <summary>
/// Whether in-app purchases are offered; when false, the special-offer cycle stands still and the
/// first-purchase button is hidden.
/// </summary>
public static class PurchaseAllowableControl
{
    public static bool allowable = true;
}
