// Plays UITween steps one after another: each step's tweens together, the next step when the longest ends; Hide runs the steps backwards.
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

namespace BRAVONIA.UI
{
    public class AnimtionSequence : MonoBehaviour
    {
        public List<AnimSequenceItems> steps = new List<AnimSequenceItems>();
        /// <summary>
        /// True from Show or Hide until the sequence runs past its last step, and false after
        /// SetHide.
        /// </summary>
        public bool isInProcess { get; private set; }

        public void Show(Action onComplete)
        {
            // Kills the pending step timer tagged with this object, so a Show during a Hide takes
            // over and the interrupted call's onComplete is never invoked.
            DOTween.Kill(this);
            Play(true, 0, onComplete);
        }

        public void Hide(Action onComplete)
        {
            DOTween.Kill(this);
            // Starts from the last step; with no steps, Play gets -1 and completes at once.
            Play(false, steps.Count - 1, onComplete);
        }

        public void TestShow()
        {
            Show(null);
        }

        public void TestHide()
        {
            Hide(null);
        }

        /// <summary>
        /// Snaps every tween to its hidden values and drops a running sequence and its callback.
        /// </summary>
        public void SetHide()
        {
            DOTween.Kill(this);
            isInProcess = false;
            foreach (var step in steps)
            {
                foreach (var item in step.animSequenceItem)
                {
                    item.tween.SetHide();
                }
            }
        }

        void Play(bool show, int step, Action onComplete)
        {
            // An index outside the list means the sequence has run past either end, so onComplete
            // fires once.
            isInProcess = step >= 0 && step < steps.Count;
            if (!isInProcess)
            {
                if (onComplete != null)
                {
                    onComplete();
                }
                return;
            }
            float duration = 0;
            foreach (var item in steps[step].animSequenceItem)
            {
                var tween = item.tween;
                if (show)
                {
                    tween.Show();
                    // A step lasts as long as its longest tween: delay 0.2, time 0.5 and loop
                    // count 3 give 0.2 + 1.5 = 1.7; a loop count below 1 counts as one pass.
                    duration = Mathf.Max(duration, tween.showDelayTime + tween.showTime * Mathf.Max(1, tween.showLoopTime));
                }
                else
                {
                    tween.Hide();
                    duration = Mathf.Max(duration, tween.hideDelayTime + tween.hideTime * Mathf.Max(1, tween.hideLoopTime));
                }
            }
            // The timer ignores time scale and carries this object as its id, which is what the
            // Kill calls match.
            DOVirtual.DelayedCall(duration, () => Play(show, show ? step + 1 : step - 1, onComplete), true).SetId(this);
        }
    }
}
