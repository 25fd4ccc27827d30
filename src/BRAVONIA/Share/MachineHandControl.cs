// The garage's Spine arm that swaps the car's gun or saw.
using System;
using System.Collections;
using BRAVONIA.UI;
using Spine.Unity;
using UnityEngine;

namespace BRAVONIA.Share
{
    /// <summary>
    /// Take-in: the arm reaches the old part, grabs it (takeInOKEvent) and pulls it away, then
    /// Garage.ChangeParts builds the new part. Take-out: the arm carries the new part to moveTarget
    /// and lets it go (takeOutOKEvent). runing stays set from the start of a take-in to the end of
    /// the take-out. Each half lasts twice stepTime.
    /// </summary>
    [RequireComponent(typeof(SkeletonAnimation))]
    public class MachineHandControl : MonoBehaviour
    {
        public Transform fix;
        public Transform downPoint;
        public Transform target;
        public Transform moveTarget;
        public float stepTime = 0.5f;
        public Action takeInOKEvent;
        public Action takeOutOKEvent;

        [SerializeField, ReadOnly]
        bool _runing;
        public bool runing { get { return _runing; } set { _runing = value; } }

        bool isFixing;
        bool hasNewItem;

        /// <summary>
        /// Moves the arm so its grip reaches the part's mount point.
        /// </summary>
        public void SetTargetRootPosition()
        {
            transform.position += moveTarget.position - fix.position;
        }

        public void PlayTakeIn(bool _hasNewItem)
        {
            hasNewItem = _hasNewItem;
            runing = true;
            isFixing = false;
            GetComponent<SkeletonAnimation>().AnimationName = "TakeIn";
            Main.Sington().Play2DSound("handmove", 0.8f, 1f, 0.5f);
            StartCoroutine(TakeIn());
        }

        public void PlayTakeOut()
        {
            runing = true;
            isFixing = true;
            GetComponent<SkeletonAnimation>().AnimationName = "TakeOut";
            Main.Sington().Play2DSound("handmove", 0.8f, 1f, 0.5f);
            StartCoroutine(TakeOut());
        }

        IEnumerator TakeIn()
        {
            yield return new WaitForSeconds(stepTime);
            isFixing = true;
            Fire(ref takeInOKEvent);
            yield return new WaitForSeconds(stepTime);
            TakeInOver();
        }

        IEnumerator TakeOut()
        {
            yield return new WaitForSeconds(stepTime);
            isFixing = false;
            target.position = moveTarget.position;
            Fire(ref takeOutOKEvent);
            yield return new WaitForSeconds(stepTime);
            runing = false;
        }

        /// <summary>
        /// Ends the take-in; with no new part to bring, the arm is done.
        /// </summary>
        public void TakeInOver()
        {
            isFixing = false;
            if (!hasNewItem)
            {
                runing = false;
            }
            Garage.single.ChangeParts();
        }

        /// <summary>
        /// Stops any swap and leaves the arm empty, at rest.
        /// </summary>
        public void Initialize(Transform holdTarget = null)
        {
            StopAllCoroutines();
            runing = false;
            isFixing = false;
            target = holdTarget;
            takeInOKEvent = null;
            takeOutOKEvent = null;
            GetComponent<SkeletonAnimation>().AnimationName = "";
        }

        static void Fire(ref Action action)
        {
            Action callback = action;
            action = null;
            if (callback != null)
            {
                callback();
            }
        }

        void Update()
        {
            if (target && isFixing)
            {
                target.position = fix.position;
            }
        }
    }
}
