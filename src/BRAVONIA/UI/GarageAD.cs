/*
 * Switches a garage panel between an ad view and a car-info view on a timer. While the panel is
 * hidden and auto-switching is on, Update counts unscaled time down and calls Show once the delay
 * is over and an ad is ready. Hide restarts the countdown, and FreshState applies the state by
 * toggling the two item lists in opposite directions.
 */
using System.Collections.Generic;
using UnityEngine;

namespace BRAVONIA.UI
{
    public class GarageAD : MonoBehaviour
    {
        public bool autoChangeToAdState = true;
        public float autoChangeToAdStateDelay = 10f;
        public float autoChangeToAdStateDelayLeft = 10f;
        /// <summary>
        /// Last state applied by FreshState. Update compares it with isShow, so a direct write to
        /// the public isShow field is still applied on the next frame.
        /// </summary>
        private bool preState;

        public List<ToggleItem> adStateItems = new List<ToggleItem>();
        public List<ToggleItem> carInfoStateItems = new List<ToggleItem>();
        public bool isShow;
        public PromotSystem.PromotItem imageAdView;
        public PromotSystem.PromotVideoPlayer adVideoPlayer;
        // Use this for initialization
        void Start()
        {
            Hide(true);
        }

        // Update is called once per frame
        void Update()
        {
            if(autoChangeToAdState)
            {
                if(!isShow)
                {
                    // The countdown stops once it is below zero, so if no ad is ready yet the
                    // panel shows on the first frame one becomes ready.
                    if(autoChangeToAdStateDelayLeft >= 0)
                        autoChangeToAdStateDelayLeft -= Time.unscaledDeltaTime;

                    if (autoChangeToAdStateDelayLeft < 0 && isAdReady)
                        Show();
                }
            }

            if (preState != isShow)
                FreshState();
        }

        public void Show(bool withoutTween = false)
        {
            isShow = true;
            FreshState(withoutTween);
        }

        public void Hide(bool withoutTween = false)
        {
            autoChangeToAdStateDelayLeft = autoChangeToAdStateDelay;
            isShow = false;
            FreshState(withoutTween);
        }

        void FreshState( bool withoutTween = false)
        {
            preState = isShow;
            ToggleItem.Toggle(adStateItems, isShow, withoutTween);
            ToggleItem.Toggle(carInfoStateItems, !isShow, withoutTween);
        }

        public bool isAdReady
        {
            get
            {
                if (adVideoPlayer != null && adVideoPlayer.isPlaying)
                    return true;

                if (imageAdView != null && imageAdView.IsPromotInfoReady())
                    return true;

                return false;
            }
        }
    }
}
