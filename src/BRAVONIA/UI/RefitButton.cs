/*
 * A refit selector that cycles between gun, upgrade and saw views. Each ButttonState pairs a
 * RefitType with a view object and its left and right neighbour types. Clicking the main or a side
 * button picks a state; OpenTargetStateView then closes the current view with an animation,
 * SetButtonView moves the chosen view into place and updates sprites and red-point types, and Open
 * plays the show sequence. Closing and opening also drive Garage's buy button, car items and
 * GarageADCard.
 */
using DarkTonic.MasterAudio;
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace BRAVONIA.UI
{
    public class RefitButton : MonoBehaviour
    {
        /// <summary>
        /// One selectable view; leftType and rightType name the states the side buttons reach from
        /// it.
        /// </summary>
        [Serializable]
        public class ButttonState
        {
            public string displayName;
            public GameObject viewObj;
            public int nowState;
            public Sprite choosedSprites;
            public Sprite sideSprites;
            public RefitType choosedType;
            public RefitType leftType = RefitType.Upgarde;
            public RefitType rightType = RefitType.Saw;
            public bool snap;
            private BuyCarWeaponControl scroller;
            public float delaySnap = 0.5f;
            public bool alwayAutoSelectLockItem;
            public bool isInTutorial;
            /// <summary>
            /// Set true for every state at the end of Start, so the OnShow run during Start always
            /// snaps to the current selection.
            /// </summary>
            [ReadOnly]
            public bool inited;

            public void Init()
            {
                if (scroller == null)
                {
                    // The scroller is looked up only for Gun and Saw views.
                    if (choosedType == RefitType.Gun || choosedType == RefitType.Saw)
                    {
                        scroller = viewObj.GetComponent<BuyCarWeaponControl>();
                    }
                }
            }
            public void OnShow()
            {
                Init();
                try
                {
                    if (snap)
                    {
                        int index = 0;
                        // GetTargetInitSelectWeapon may replace target and writes the element
                        // index used by the tutorial click.
                        string nowSelect = GaragePort.single.garage.GetNowWeaponKey(choosedType);
                        string target = nowSelect;
                        if (inited)
                        {
                            if (alwayAutoSelectLockItem || isInTutorial)
                            {
                                target = GaragePort.single.garage.GetTargetInitSelectWeapon(choosedType, ref index, isInTutorial);
                            }
                        }
                        // The snap happens after delaySnap seconds, and the tutorial click or
                        // reselection follows 0.1 s later, for example at 0.6 s with the default
                        // 0.5.
                        DOVirtual.DelayedCall(delaySnap, () => { scroller.JumpTo(target, 0); });
                        if (isInTutorial)
                        {
                            DOVirtual.DelayedCall(delaySnap + 0.1f, () => {
                                scroller.scroller.OnDragEndIndex(index);
                                var view = scroller.GetElement(index);
                                // isChoosed is cleared before OnClick is called on the element.
                                view.isChoosed = false;
                                view.OnClick();
                            });
                            // The tutorial path runs for one show only.
                            isInTutorial = false;
                        }
                        else if (!string.IsNullOrEmpty(nowSelect))
                        {
                            DOVirtual.DelayedCall(delaySnap + 0.1f, () => scroller.SetChooseItem(nowSelect));
                        }

                    }
                    else if (choosedType == RefitType.Upgarde)
                    {
                        // Outside a tutorial, the upgrade panel selects an upgradable item after
                        // delaySnap. In a tutorial this is skipped once and the flag is cleared.
                        if (!isInTutorial)
                            DOVirtual.DelayedCall(delaySnap, () => { Garage.single.upgradePanel.SelectTargetCanUpdateItem(); });
                        if (isInTutorial)
                        {
                            isInTutorial = false;
                        }
                    }
                }
                catch (Exception e)
                {
                    // The error is logged and not rethrown, so SetButtonView goes on with the rest
                    // of its setup.
                    Debug.LogException(e);
                }
            }
        }
        public enum RefitType
        {
            Gun,
            Upgarde,
            Saw,
            /// <summary>
            /// Means no type; alwayWeopenType uses it to mean no forced type.
            /// </summary>
            None
        }
        public Image arrowTipImage;
        public bool typeChangeClockwise = false;
        public RefitType initWeopenType = RefitType.Gun;
        /// <summary>
        /// When not None, pressing the main button while closed opens this type instead of the
        /// current one.
        /// </summary>
        public RefitType alwayWeopenType = RefitType.None;
        [SerializeField, ReadOnly]
        bool isOpen = true;
        public bool isInOpenState { get { return isOpen; } }


        [SerializeField, ReadOnly]
        int nowStateNumber;
        [SerializeField, ReadOnly]
        ButttonState nowButttonState;
        public ButttonState[] ButttonStates;
        public Image left;
        public Image right;
        public Image choosed;

        public RefitRedPoint left_Red;
        public RefitRedPoint right_red;
        public RefitRedPoint choosed_red;
        public GameObject refitRedPointRoot;


        public AnimtionSequence animtionSequence;

        public int nowButtonStateNumber { get { return nowStateNumber; } }
        public Vector3 showPosition;
        /// <summary>
        /// Non-current views are moved here, (0, -100, 0) by default, rather than deactivated.
        /// </summary>
        public Vector3 hidePosition = -Vector3.up * 100f;

        private void OnEnable()
        {
        }

        // Use this for initialization
        void Start()
        {
            // Closed without animation at start; every state is then flagged inited.
            nowStateNumber = GetTargetViewState(initWeopenType);
            SetButtonView();
            SetClose();
            for (int i = 0; i < ButttonStates.Length; i++)
            {
                ButttonStates[i].inited = true;
            }
        }

        public void OnButtonClick()
        {
            // Input is ignored while a show or hide sequence runs.
            if( animtionSequence.isInProcess ) return;
            MasterAudio.PlaySound("RefitShow");

            // When open, the main button moves to the right neighbour if typeChangeClockwise is
            // set and to the left one otherwise. When closed, it reopens the current state, or
            // alwayWeopenType if one is set.
            if (isOpen)
            {
                nowStateNumber = GetTargetViewState(typeChangeClockwise ? nowButttonState.rightType : nowButttonState.leftType);
            }
            else if (alwayWeopenType != RefitType.None)
            {
                nowStateNumber = GetTargetViewState(alwayWeopenType);
            }

            // forceChange makes the call run even when the target equals the current state.
            OpenTargetStateView(nowStateNumber, true);
        }

        public void OnLeftClick()
        {
            OnSideButtonClick(false);
        }

        public void OnRightClick()
        {
            OnSideButtonClick(true);
        }

        public void OnSideButtonClick(bool isRightSide)
        {
            if (animtionSequence.isInProcess) return;
            MasterAudio.PlaySound("RefitShow");

            OpenTargetStateView(isRightSide ? nowButttonState.rightType : nowButttonState.leftType);
        }

        public int GetTargetViewState(RefitType targetType)
        {
            // Returns the first matching index, or 0 when no state has the type, so an unknown
            // type opens the first state.
            int stateNumber = 0;
            for (int i = 0; i < ButttonStates.Length; i++)
            {
                if (ButttonStates[i].choosedType == targetType)
                {
                    stateNumber = i;
                    break;
                }
            }

            return stateNumber;
        }
        public ButttonState GetTargetButttonState(RefitType targetType)
        {
            for (int i = 0; i < ButttonStates.Length; i++)
            {
                if (ButttonStates[i].choosedType == targetType)
                {
                    return ButttonStates[i];
                }
            }

            return null;
        }

        public void OpenTargetStateView(RefitType targetType)
        {
            OpenTargetStateView(GetTargetViewState(targetType));
        }
        public void OpenTargetStateView(int targetState, bool forceChange = false)
        {
            // Does nothing when already open on the requested state, unless forced.
            if (forceChange == false && isOpen && nowStateNumber == targetState) return;

            nowStateNumber = targetState;
            if (isOpen)
            {
                // The view switches only in the hide animation's callback, so the old view stays
                // in place while it closes.
                Close(
                () =>
                {
                    SetButtonView();
                    Open();
                });
            }
            else
            {
                SetButtonView();
                Open();
            }
        }

        public Sprite GetTargetViewSprite(RefitType targetType)
        {
            for (int i = 0; i < ButttonStates.Length; i++)
            {
                if (ButttonStates[i].choosedType == targetType)
                {
                    return ButttonStates[i].sideSprites;
                }
            }

            return null;
        }


        public void SetButtonView(bool isInit = false)
        {
            for (int i = 0; i < ButttonStates.Length; i++)
            {
                if (i != nowStateNumber)
                {
                    ButttonStates[i].viewObj.transform.localPosition = hidePosition;
                }
                else
                {
                    ButttonStates[i].viewObj.transform.localPosition = showPosition;

                    ButttonStates[i].OnShow();
                }
            }

            // Side sprites come from the neighbour states' sideSprites and are null when no state
            // has that type.
            nowButttonState = ButttonStates[nowStateNumber];
            choosed.sprite = nowButttonState.choosedSprites;
            left.sprite = GetTargetViewSprite(nowButttonState.leftType);
            right.sprite = GetTargetViewSprite(nowButttonState.rightType);

            // The red points take the types now shown, so the next CheckRefit pass lights the
            // matching ones.
            choosed_red.refitType = nowButttonState.choosedType;
            left_Red.refitType = nowButttonState.leftType;
            right_red.refitType = nowButttonState.rightType;

            //是否顯示箭頭提示(僅武器類型)
            if (nowButttonState.choosedType == RefitType.Saw || nowButttonState.choosedType == RefitType.Gun)
            {
                if (arrowTipImage)
                {
                    arrowTipImage.enabled=true;
                }
            }
            else
            {
                if (arrowTipImage)
                {
                    arrowTipImage.enabled = false;
                }
            }
        }

        public void OnClose()
        {
            if (animtionSequence.isInProcess) return;
            MasterAudio.PlaySound("RefitShow");

            Close();
        }

        public void SetClose()
        {
            // Unlike Close, this ignores isOpen and skips both the animation and the red-point
            // refresh.
            isOpen = false;
            animtionSequence.SetHide();
            Garage.single.refitBuyButton.Close();
            Garage.single.RestoreCarItems();
        }
        public void Close(Action _callBack = null)
        {

            // Does nothing when already closed, and then the callback is never invoked.
            if (isOpen)
            {
                isOpen = false;
                Garage.single.RestoreCarItems();
                animtionSequence.Hide(
                ()=> {
                    // Red points are shown again only after the hide finishes, before the callback
                    // may open another view. CheckRefit(false) then reapplies the cached flags
                    // without reloading data.
                    refitRedPointRoot.SetActive(true);
                    if (_callBack != null)
                        _callBack();
                    GarageUnlockCheck.single.CheckRefit(false);
                });

                Garage.single.refitBuyButton.Close();
            }
        }
        public void Open(Action _callBack = null)
        {
            if (!isOpen)
            {
                // Red points stay hidden while a view is open.
                refitRedPointRoot.SetActive(false);
                isOpen = true;
                if (nowButttonState.choosedType == RefitType.Upgarde)
                {
                    // Opening the upgrade view also hides the garage ad card.
                    Garage.single.GarageADCard.Hide();
                }
                // The callback runs after the show animation, while the panel view is opened right
                // away.
                animtionSequence.Show(()=> {
                    if (_callBack != null)
                        _callBack();
                });
                refitPanelControl.OpenView();
            }



        }
        public RefitPanelControl refitPanelControl;
    }
}
