/*
 * A serializable set of distance ranges and speed increments, with Copy overwriting every field
 * from another instance.
 */
namespace Lastbullets.Ingames.Utils
{
    using UnityEngine;
    using System;
    //距离规则
    [Serializable]
    public class WormDistanceConfigure : CopyValue<WormDistanceConfigure>
    {
        public string name = "";
        [Header("跟随的时最大落后距离范围")]
        public float followDistanceValue = 30;
        [Header("靠近状态的距离范围")]
        public float nearDistanceValue = 20;
        [Header("危险状态的距离范围")]
        public float dangeDistance = 8;
        public float addSpeed = 0.1f;
        public float crazyAddSpeed = 10;
        /// <summary>
        /// Per its header, this value is not used here, because the BgCtrol distance setting is
        /// used instead.
        /// </summary>
        [Header("无效参数， 使用 BgCtrol 距离配置")]
        public float zombieDistanceInterval = 10;
        public float spitEggInterval = 10;

        /// <summary>
        /// Copy takes all eight fields, including name, and a null argument throws. Any field added
        /// later must also be copied here, or copies keep the old value.
        /// </summary>
        public void Copy(WormDistanceConfigure configure)
        {
            name = configure.name;
            followDistanceValue = configure.followDistanceValue;
            nearDistanceValue = configure.nearDistanceValue;
            dangeDistance = configure.dangeDistance;
            addSpeed = configure.addSpeed;
            crazyAddSpeed = configure.crazyAddSpeed;
            zombieDistanceInterval = configure.zombieDistanceInterval;
            spitEggInterval = configure.spitEggInterval;
        }
    }
}
