// The reward-get animation the prize wheel panel holds (SpinPrizeWheelPanelControl.spineRewardGetAnim).
using UnityEngine;

namespace BRAVONIA.UI
{
    public class GetAnim : MonoBehaviour
    {
    }
}
