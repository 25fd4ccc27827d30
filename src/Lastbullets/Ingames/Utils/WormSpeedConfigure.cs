/*
 * Serializable speed limits for a worm. Each limit is resolved either as a fixed value or as a
 * fraction of the car's speed. Copy clones every field, and ToString prints them all on one
 * tab-separated line.
 */
namespace Lastbullets.Ingames.Utils
{
    using UnityEngine;
    using System;

    [Serializable]
    public class WormSpeedConfigure : CopyValue<WormSpeedConfigure>
    {
        public float timeStart;
        public float distanceStart;
        public bool useSpeedValue = true;
        /// <summary>
        /// The default of -1 means no fixed limit, so the percent rule is used.
        /// </summary>
        public float speedLimitMaxValue = -1;
        public float speedLimitMinValue = -1;
        public float speedMaxPercent = 0.9f;
        public float speedMinPercent = 0.6f;
        public int freeEmergencyCount;

        /// <summary>
        /// The fixed maximum is used only when useSpeedValue is set and the value is above zero.
        /// Otherwise the limit scales with the car, so with the defaults and carSpeed 20 it returns
        /// 0.9 × 20 = 18.
        /// </summary>
        public float GetLimitMaxValue(float carSpeed)
        {
            if (useSpeedValue && speedLimitMaxValue > 0)
            {
                return speedLimitMaxValue;
            }
            return speedMaxPercent * carSpeed;
        }
        /// <summary>
        /// The minimum follows the same rule: with the defaults and carSpeed 20 it returns 0.6 × 20
        /// = 12. A fixed value of 0 also falls back to the percent.
        /// </summary>
        public float GetLimitMinValue(float carSpeed)
        {
            if (useSpeedValue && speedLimitMinValue > 0)
            {
                return speedLimitMinValue;
            }
            return speedMinPercent * carSpeed;
        }

        /// <summary>
        /// All eight fields are copied, so any new field must be added here too.
        /// </summary>
        public void Copy(WormSpeedConfigure configure)
        {
            timeStart = configure.timeStart;
            distanceStart = configure.distanceStart;
            useSpeedValue = configure.useSpeedValue;
            speedLimitMaxValue = configure.speedLimitMaxValue;
            speedLimitMinValue = configure.speedLimitMinValue;
            speedMaxPercent = configure.speedMaxPercent;
            speedMinPercent = configure.speedMinPercent;
            freeEmergencyCount = configure.freeEmergencyCount;
        }

        public override string ToString()
        {
            // The order is start time, start distance and flag, then (fixed max, fixed min), (max
            // percent, min percent), and the emergency count.
            return string.Format("{0}, {1}, {2}\t({3} , {4})\t({5} , {6})\t{7}", 
                timeStart, distanceStart, useSpeedValue, 
                speedLimitMaxValue, speedLimitMinValue,
                speedMaxPercent, speedMinPercent,
                freeEmergencyCount);
        }
    }
}
