/*
 * An expandable menu button that folds itself delayFoldSecond seconds of unscaled time after it
 * opens. OnClick toggles it, and ToggleState syncs the button look and plays the show or hide
 * sequence. A tutorial can hold it open until SetFinishTutorialFlag is called.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace BRAVONIA.UI
{
    public class MenuButton : MonoBehaviour
    {
        public float delayFoldSecond = 10;
        public float delayFoldSecondLeft = 10;
        public ThreeStateButton threeStateButton;
        public AnimtionSequence animtionSequence;
        [SerializeField, ReadOnly]
        bool isChoosed;
        [SerializeField, ReadOnly]
        bool inTutorialOpen;
        public bool isOpen { get { return isChoosed; } }
        private void OnEnable()
        {
            isChoosed = false;
            // Each enable starts closed and hidden without animation; the timer restarts whenever
            // the menu opens.
            delayFoldSecondLeft = 0;
            animtionSequence.SetHide();
            threeStateButton.SetChoosed(false);
        }
        // Use this for initialization
        void Start()
        {
            threeStateButton._button.onClick.AddListener(OnClick);
        }

        // Update is called once per frame
        void Update()
        {
            // The countdown pauses while a tutorial holds the menu open. After
            // SetFinishTutorialFlag it resumes from the time left, for example the full 10 s if
            // OpenForTutorail opened it.
            if(isChoosed && !inTutorialOpen)
            {
                delayFoldSecondLeft -= Time.unscaledDeltaTime;
                if(delayFoldSecondLeft <= 0)
                {
                    ToggleState(false);
                }
            }

        }

        public void OnClick()
        {
            ToggleState(!isChoosed);
        }

        public void ToggleState(bool state)
        {
            isChoosed = state;
            threeStateButton.SetChoosed(state);
            if(state)
            {
                delayFoldSecondLeft = delayFoldSecond;
                animtionSequence.TestShow();
            }
            else
            {
                animtionSequence.TestHide();
            }
        }
        public void OpenForTutorail()
        {
            inTutorialOpen = true;
            ToggleState(true);
        }
        public void SetFinishTutorialFlag()
        {   
            inTutorialOpen = false;
        }
    }
}
