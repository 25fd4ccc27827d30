/*
 * Drives one mission row in the UI. FillData splits missionData into locked missions, claimable
 * ones (unlocked but not yet rewarded) and rewarded ones, and counts the rewarded ones as
 * nowLevel. SetView shows one mission by tweening its preValue toward its target, redrawing the
 * fill and the goal text on every step, then reveals the claim button if the mission can be
 * claimed. OnClaim pays the reward, and FreshData then advances to the next claimable mission,
 * else the first locked one, else the finished state. FillData must run first, because FreshData
 * reads toUnlockData[0].
 */
using System;
using System.Collections.Generic;
using GameDataEditor;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using EnhancedUI.EnhancedScroller;

namespace BRAVONIA.UI
{
    public class MissionBar : MonoBehaviour
    {
        public bool showDeubugLog;
        public MissionSystemCtrl achievementSystemControl;

        public int id;
        public Text title;
        private InfoParamsLocalize _titleParmInfo;

        public Text info;
        private InfoParamsLocalize _infoParmInfo;
        public Text goal;

        public Text rewardMoney;
        public Text rewardMoney_Vip;
        public Transform coin;
        
        public Image fill;
        public Image icon; 
        public Image finish; 

        public Button claimButton;
        
        /// <summary>
        /// Counts the rewarded missions and sets how many levelImages are enabled; it stays -1
        /// until FillData or SetView assigns it.
        /// </summary>
        [SerializeField, ReadOnly] private int nowLevel = -1;
        public Image[] levelImages;

        public GameObject[] finishHideObj;
        
        /// <summary>
        /// Keeps the full mission list in order. FillData rebuilds the next two lists from it on
        /// each call.
        /// </summary>
        public List<GDEMissionData> missionData;
        public List<GDEMissionData> toUnlockData;
        public List<GDEMissionData> lockedData;
        
        /// <summary>
        /// On every read, passes the cached field by ref together with the title Text, then returns
        /// that field.
        /// </summary>
        public InfoParamsLocalize titleParam
        {
            get
            {
                InfoParamsLocalize.GetInfoParmsLocalize(ref _titleParmInfo, title);
                return _titleParmInfo;
            }
        }

        public InfoParamsLocalize infoParam
        {
            get
            {
                InfoParamsLocalize.GetInfoParmsLocalize(ref _infoParmInfo, info);
                return _infoParmInfo;
            }
        }

        public float fillBarAnimDuration = 1f;
        public GDEMissionData nowShowData;
        /// <summary>
        /// Set true when SetView starts a fill. It is cleared by a delayed call once the fill's
        /// duration has passed, or by OnClaim.
        /// </summary>
        public bool inTweenView;
        private void Awake()
        {
        }

        private void Start()
        {
        }

        public void FillData()
        {
            // For example, with five missions where the first two are rewarded, the third is
            // unlocked but unrewarded and the last two are locked, this gives nowLevel 2,
            // toUnlockData [third] and lockedData [fourth, fifth]. It does not call SetView; the
            // caller must show a mission afterwards.
            nowLevel = 0;//reset
            toUnlockData.Clear();
            lockedData.Clear();//reset
            for (int i = 0; i < missionData.Count; i++)
            {
                if (!missionData[i].isUnlock)
                {
                    lockedData.Add(missionData[i]);
                }
                else if (missionData[i].isUnlock && !missionData[i].isReward)
                {
                    toUnlockData.Add(missionData[i]);
                }
                else
                {
                    nowLevel++;
                }
            }
            if (showDeubugLog)
            {
                Debug.LogError(gameObject.name + " FillData -> tounlockData count " + toUnlockData.Count + " now level " + nowLevel + " -> " + Time.time, gameObject);
            }
        }
        
        public void FreshData()
        {
            // Continuing the FillData example, claiming the third mission sets nowLevel to 3 and
            // empties toUnlockData, so the bar shows the fourth mission at level 3.
            nowLevel++;
            toUnlockData[0].isReward = true;
            toUnlockData.RemoveAt(0);
            if (showDeubugLog)
            {
                Debug.LogError(gameObject.name + " FreshData ->  toUnlockData left count " + toUnlockData.Count + " -> " + Time.time, gameObject);
            }
            if (toUnlockData.Count > 0)
            {
                SetView(toUnlockData[0],nowLevel);
            }
            else if (lockedData.Count > 0)
            {
                SetView(lockedData[0],nowLevel);
            }
            else
            {
                SetFinish();
            }
        }

        public void SetFinish()
        {
            if (showDeubugLog)
            {
                Debug.LogError(gameObject.name + "SetFinish -> " + Time.time, gameObject);
            }
            // Shows the last mission at level missionData.Count, so SetView lets the fill run past
            // the target. It runs before the scale changes below, because SetView zeroes the
            // finish mark's scale.
            SetView(missionData[missionData.Count - 1], missionData.Count);
            finish.transform.localScale = Vector3.one;
            coin.transform.localScale = Vector3.zero;
            claimButton.transform.localScale = Vector3.zero;
            for (int i = 0; i < finishHideObj.Length; i++)
            {
                finishHideObj[i].SetActive(false);
            }
        }

        [ContextMenu("SimulateBar")]
        public void SimulateBar()
        {
            // Resets the progress to zero so the fill animation replays from an empty bar.
            nowShowData.preValue = 0;
            SetView(nowShowData, nowLevel);
        }

        public void SetView(GDEMissionData _Data, int _level)
        {
            nowLevel = _level;
            nowShowData = _Data;
            if (showDeubugLog)
            {
                Debug.LogError(gameObject.name + " SetView  level :" + _level + " -> " + _Data.Key +" -> value " + _Data.currentValue +"/" + _Data.value + " -> " + Time.time, gameObject);
            }
            // Hides the claim button and the finish mark while the bar fills; PlayGetAnim shows
            // the button again when the mission can be claimed.
            claimButton.transform.localScale = Vector3.zero;
            finish.transform.localScale = Vector3.zero;
                
            SetLevel(_level);
            titleParam.SetInfo(nowShowData.missionType.missionTypeName, $"{(int)nowShowData.value}");
            infoParam.SetInfo(nowShowData.missionType.info, $"{(int)nowShowData.value}");
            rewardMoney.text = "+"+nowShowData.money;
            if (rewardMoney_Vip != null)
            {
                rewardMoney_Vip.text = "+"+ nowShowData.money * VipSystem.Sington().GetCoinMultiRatio(true);
            }

            icon.sprite = Resources.Load<Sprite>("Icon/Achievement/" + nowShowData.missionType.Key);
            UpdateCurrentValue(nowShowData);
            // Clamps the fill to the target, except at the final level. With value 100 and
            // currentValue 140, it normally stops at 100, but at the final level it goes to 140,
            // and the goal text reads 140/100.
            float fillToAmount = Mathf.Min(nowShowData.value,nowShowData.currentValue);
            if (_level == missionData.Count)
            {
                fillToAmount = nowShowData.currentValue;
            }
            // Scales the time with the share of the bar still to cover, with a floor of half the
            // base time. With a base of 1, value 100 and a target of 80, a preValue of 20 gives
            // 0.6 s, while a preValue of 70 gives 0.1 s, which is raised to 0.5 s.
            float duration = Mathf.Max(fillBarAnimDuration * (fillToAmount - nowShowData.preValue) / nowShowData.value,
                fillBarAnimDuration / 2);
            inTweenView = true;
            if (showDeubugLog)
            {
                Debug.LogError(gameObject.name + " Play Fill   -> fillBarAnimDuration " + fillBarAnimDuration 
                                               + " duration :" + duration 
                                               + " -> preValue " + nowShowData.preValue 
                                               + " -> currentValue:" + nowShowData.currentValue 
                                               + "-> _Data.value " + nowShowData.value 
                                               + " -> " + Time.realtimeSinceStartup, gameObject);
            }

            // SetUpdate(true) runs these tweens on unscaled time, so they still play while
            // Time.timeScale is zero.
            DOVirtual.DelayedCall(duration, () =>
            {
                inTweenView = false;
            }).SetUpdate(true);
            // Animates preValue on the mission data itself, so the shown progress stays with that
            // data. Each step redraws the bar, and at the end the code checks whether the mission
            // can be claimed.
            DOTween.To(() => nowShowData.preValue, x => nowShowData.preValue = x, fillToAmount,
                    duration).SetUpdate(true).SetEase(Ease.Linear)
                .OnUpdate(() => { UpdateCurrentValue(nowShowData); })
                .OnComplete(() => { PlayGetAnim(nowShowData); });
        }

        public float UpdateCurrentValue(GDEMissionData _Data)
        {
            if (showDeubugLog)
            {
                Debug.LogError(gameObject.name + " UpdateCurrentValue   -> preValue " + nowShowData.preValue + " -> currentValue:" + nowShowData.currentValue + "-> _Data.value " + nowShowData.value + " -> " + Time.realtimeSinceStartup, gameObject);
            }
            // Uses the animated preValue rather than currentValue, and casts both numbers to int
            // for the text.
            float percent= _Data.preValue/ _Data.value;
            goal.text = ((int) _Data.preValue) + "/" + ((int) _Data.value);
            fill.fillAmount = percent;
            return percent;
        }

        public void PlayGetAnim(GDEMissionData _Data)
        {
            // Only a mission that is unlocked but not yet rewarded plays the sound, pulses the bar
            // to 1.1 and back, and scales the claim button in over 0.1 s before asking the
            // controller for the claim tutorial.
            if (_Data.isUnlock && !_Data.isReward)
            {
                float animDuration = 0.1f;
                Main.Sington().Play2DSound("missionunlock");
                UnlockTypePanel.ToggleOjectActive(claimButton, true);
                transform.DOScale(new Vector3(1.1f,1.1f,1.1f),animDuration).SetEase(Ease.InOutSine).SetLoops(2,LoopType.Yoyo).SetUpdate(true);
                claimButton.transform.DOScale(Vector3.one,animDuration).SetEase(Ease.InOutSine).SetUpdate(true)
                    .OnComplete(() =>
                    {
                        achievementSystemControl.ShowClaimTutorial();
                    });
            }
        }
        
        public void OnClaim()
        {
            inTweenView = false;
            // Pays the reward before FreshData, because FreshData calls SetView, which replaces
            // nowShowData with the next mission.
            claimButton.transform.localScale = Vector3.zero;
            PlayGetRewardAnim();
            FreshData();
            if (GarageUnlockCheck.single != null)//檢查是否有達成車子獲得條件
            {
                GarageUnlockCheck.single.CheckAchievement();
            }
        }

        public void PlayGetRewardAnim()
        {
            // Whether a VIP label is present is passed as the flag.
            Main.CheckVipAddCoin(nowShowData.money, rewardMoney_Vip != null);
        }
        
        public void SetLevel(int _level = -1)
        {
            // Enables the first _level images and disables the rest. With level 2 and five images,
            // indexes 0 and 1 are on; the default of -1 turns all of them off.
            for (int i = 0; i < levelImages.Length; i++)
            {
                if (i < _level)
                {
                    levelImages[i].enabled = true;
                }
                else
                {
                    levelImages[i].enabled = false;
                }
            }
        }
    }
}
