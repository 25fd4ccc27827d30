/*
 * Moves a hand graphic that swaps car parts. Each frame it offsets tpx and tpy by the distance
 * from moveTarget, and while isFixing it pins target to fix plus offset. The take-in and take-out
 * sequences flip isFixing in their callbacks and call into Garage to change parts and run
 * DetectCarIsK.
 */
using DarkTonic.MasterAudio;
using DG.Tweening;
using UnityEngine;

namespace BRAVONIA.UI
{
    public class Hand : MonoBehaviour
    {
        public Animator animator;
        public Transform fix;
        public Transform moveTarget;
        public Transform target;
        public Vector3 offset;
        public Vector3 positionOffset;
        public Vector3 fixPosition;

        public Transform tpx;
        public Transform tpy;

        public bool isFixing = true;

        [SerializeField, ReadOnly]
        bool _runing;
        /// <summary>
        /// True from PlayTakeIn until TakeOutOver; PlayTakeOut does not change it.
        /// </summary>
        public bool runing { get { return _runing; } set { _runing = value; } }
        public void PlayTakeIn()
        {
            isFixing = false;
            animator.Play("TakeIn");
            runing = true;

            Main.Sington().Play2DSound("handmove", 0.8f, 1f, 0.5f);
            Main.Sington().Play2DSound("change", 1f, 1f, 1.1f);
        }
        public void PlayTakeOut()
        {
            isFixing = true;
            animator.Play("TakeOut");
            Main.Sington().Play2DSound("handmove", 0.8f, 1f, 0.5f);
            Main.Sington().Play2DSound("change", 1f, 1f, 1f);
        }

        void Update()
        {
            if (moveTarget)
            {
                // positionOffset keeps its last value while moveTarget is unset.
                positionOffset = moveTarget.position - offset - fixPosition;
            }

            tpx.SetLPX(positionOffset.x);
            tpy.SetLPY(positionOffset.y);

            if (target && isFixing)
            {
                target.position = fix.position + offset;
            }
        }
        //take in ok
        void TakeInOK()
        {
            // Holds target to the hand for the rest of the take-in.
            isFixing = true;
        }
        //take in over
        void TakeInOver()
        {
            Garage.single.ChangeParts();
        }
        void TakeOutOK()
        {
            isFixing = false;
            Garage.single.DetectCarIsK();
        }
        void TakeOutOver()
        {
            runing = false;
        }
    }
}
