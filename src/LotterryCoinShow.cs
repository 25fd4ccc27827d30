/*
 * Number display whose animated target is the user's lottery coin count from Main's user data.
 */
using UnityEngine;
using UnityEngine.UI;

public class LotterryCoinShow : NumberShowWithAnim
{
    public override int targetValue
    {
        get
        {
            return Main.Sington().GetUserData().lotteryCoin;
        }
    }
}
