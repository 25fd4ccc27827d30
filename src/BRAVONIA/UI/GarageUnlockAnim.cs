/*
 * Plays the unlock animation and a sound on start. When the animation finishes, the garage is
 * refreshed, the sound plays again, and one second later the top widget is popped.
 */
using DG.Tweening;
using UnityEngine;

namespace BRAVONIA.UI
{
    public class GarageUnlockAnim : MonoBehaviour
    {
        public AnimtionSequence animtionSequence;
        // Use this for initialization
        void Start()
        {
            PlayGetAnim();
            DarkTonic.MasterAudio.MasterAudio.PlaySound("RefitShow");
        }

        public void PlayGetAnim()
        {

            animtionSequence.Show(() => {
                Garage.single.FreshGarage();
                DarkTonic.MasterAudio.MasterAudio.PlaySound("RefitShow");

                DOVirtual.DelayedCall(1, () => {
                    milaTor.Widget.WidgetManager.Instance.Pop(false);
                });

            });
        }

    }
}
