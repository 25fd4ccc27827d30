/*
 * Builds one scrolling bar for each mission category that has missions, keeps the list snapped to
 * a bar, and moves the view to bars with a claimable mission. Start reads the categories, clones
 * the item prototype under page for each one, and then destroys the prototype. LoadMission and
 * OnEnable both rescan the bars with CheckToUnlockBar and resize the content. toUnlockBar holds
 * bars whose current mission is unlocked but not yet rewarded. ShowNewCompleteMission targets the
 * first of them, or falls back to ReturnNest, and Update eases page toward targetIndex.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using BRAVONIA;
using BRAVONIA.UI;
using milaTor.Widget;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.Events;

namespace BRAVONIA.UI
{
    public class MissionSystemCtrl : MonoBehaviour
    {
        VerticalLayoutGroup _layoutGroup;
        public VerticalLayoutGroup layoutGroup
        {
            get
            {
                // The cache is fetched again when it is empty or belongs to another object, so
                // assigning a new page picks up that page's layout group.
                if (_layoutGroup == null || _layoutGroup.gameObject != page.gameObject)
                {
                    _layoutGroup = page.GetComponent<VerticalLayoutGroup>();
                }
                return _layoutGroup;
            }
        }

        /// <summary>
        /// -1 means not read yet. The value must be cached before Start destroys item, and
        /// LoadMission's resize does that whenever at least one bar exists.
        /// </summary>
        float _itemSize = -1;
        public float itemSize
        {
            get
            {
                if (_itemSize < 0)
                {
                    _itemSize = item.GetComponent<LayoutElement>().minHeight;
                }
                return _itemSize;
            }
        }

        public GameObject item; //頁籤的原形
        public List<AchievementMission> missions = new List<AchievementMission>(); //系統分類在這裡
        public List<MissionBar> list;
        public RectTransform page;
        public MissionBar target;
        public int targetIndex;
        public Transform point;
        public List<MissionBar> toUnlockBar;
        public ScrollRect_M scrollRect;
        public GameObject ingameBackButton;
        public GameObject ingameCoinShow;

        public bool allowAotoAdjustToNearst = true;

        public TransformTrack claimTutorialButtonTrack;

        //距離相關
        bool hasInit = false;
        public float maxLocalPosition;
        public float targetLocalPosiiton;

        MissionBar tutorialMissionBar;

        [SerializeField, ReadOnly]
        MissionBar waitForTweenViewFinish = null;

        public void OnEnable()
        {
            CheckToUnlockBar();
            UpDateScrolRectContentSize();
        }

        void Start()
        {
            missions = Main.Sington().GetMissionSortTypeArray();
            LoadMission();
            // This runs only after LoadMission because every bar is cloned from item.
            Destroy(item);
            scrollRect.OnEndMoveEvent.AddListener(ReturnNest);
        }

        void LoadMission()
        {
            for (int j = 0; j < missions.Count; j++)
            {
                // Empty categories get no bar, so mb.id is the category index j and can differ
                // from the bar's position in list.
                if (missions[j].Count <= 0) continue;
                MissionBar mb = Instantiate(item).GetComponent<MissionBar>();
                mb.transform.SetParent(page);
                mb.transform.localScale = Vector3.one;
                mb.id = j;
                mb.name = "Mission" + j;
                // mb is declared inside the loop, so each lambda captures its own bar.
                mb.claimButton.onClick.AddListener(() => OnClaim(mb));
                list.Add(mb);
                mb.missionData = missions[j].missionList;
                mb.name = missions[j].missionType.ToString();

                // Stops at the first locked or unrewarded mission. A bar is finished only when
                // every mission up to the last is rewarded. For example, with [rewarded,
                // unlocked-unrewarded], i=0 continues, and i=1 breaks without SetFinish.
                for (int i = 0; i < missions[j].Count; i++)
                {
                    if (!missions[j][i].isUnlock)
                        break;
                    if (missions[j][i].isReward && i == missions[j].Count - 1)
                    {
                        mb.SetFinish();
                        break;
                    }
                    if (missions[j][i].isUnlock && !missions[j][i].isReward)
                        break;
                }
            }

            CheckToUnlockBar();
            UpDateScrolRectContentSize();
        }

        /// <summary>
        /// 檢查解鎖清單
        /// </summary>
        void CheckToUnlockBar()
        {
            // With no bars this returns early, and toUnlockBar keeps its old contents.
            if (list == null||list.Count == 0)
                return;
            toUnlockBar.Clear();
            for (int i = 0; i < list.Count; i++)
            {
                MissionBar mb = list[i];
                // Skips rewarded missions before the last one. A locked mission is shown but not
                // queued. An unlocked, unrewarded mission is shown and queued. A rewarded last
                // mission leaves the view unchanged.
                for (int j = 0; j < mb.missionData.Count; j++)
                {
                    if (!mb.missionData[j].isUnlock)
                    {
                        mb.SetView(mb.missionData[j],j);
                        break;
                    }
                    if (mb.missionData[j].isReward && j == mb.missionData.Count - 1)
                    {
                        break;
                    }
                    if (mb.missionData[j].isUnlock && !mb.missionData[j].isReward)
                    {
                        mb.SetView(mb.missionData[j],j);
                        toUnlockBar.Add(mb);
                        break;
                    }
                }
            }

            if (toUnlockBar.Count != 0)
            {
                for (int k = 0; k < toUnlockBar.Count; k++)
                {
                    toUnlockBar[k].FillData();
                }
            }
            // The target is refreshed so the view moves to the first claimable bar, or to the
            // nearest one.
            ShowNewCompleteMission();
            if (!hasInit)
            {
                hasInit = true;
            }
        }

        public void UpDateScrolRectContentSize()
        {
            if (list == null||list.Count == 0)
                return;
            float contentHeight = 0;
            // For example, 3 bars with itemSize 100 and spacing 10 give 2*10 + 3*100 = 320 before
            // padding.
            contentHeight += (list.Count - 1) * layoutGroup.spacing + list.Count * itemSize;
            contentHeight += layoutGroup.padding.top + layoutGroup.padding.bottom;
            page.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, contentHeight);
            //移動視窗長度
            maxLocalPosition = contentHeight - scrollRect.GetComponent<RectTransform>().rect.height;
        }

        void Update()
        {
            // While nothing is claimable, the nearest bar is chosen again every frame.
            if (toUnlockBar.Count == 0)
            {
                ReturnNest();
            }
            // After the claimed bar's tween view ends, the next claimable bar is shown 0.5 seconds
            // later.
            if (waitForTweenViewFinish != null && !waitForTweenViewFinish.inTweenView)
            {
                waitForTweenViewFinish = null;
                DOVirtual.DelayedCall(0.5f, ShowNewCompleteMission);
            }
            if (!scrollRect.touch)
            {
                if (targetIndex != -1)
                {
                    // For example, targetIndex 2 with itemSize 100 and spacing 10 gives 220,
                    // limited to maxLocalPosition.
                    targetLocalPosiiton = Mathf.Clamp(targetIndex * (itemSize + layoutGroup.spacing),0, maxLocalPosition);
                    if (Mathf.Abs(scrollRect.velocity.y) < scrollRect.moveOverSpeed)
                    {
                        Vector3 p = page.anchoredPosition3D;
                        p.y = targetLocalPosiiton;
                        // Unscaled time keeps the easing moving even while the game's timescale is
                        // zero.
                        page.anchoredPosition3D = Vector3.Lerp(page.anchoredPosition3D, p, 5f * Time.unscaledDeltaTime);
                    }
                }

                if (ingameBackButton != null)
                {
                    // The back button is visible only while the achievement panel is the top
                    // widget.
                    ingameBackButton.SetActive(WidgetManager.Instance.CheckTopWidget(WidgetName.AchievementPanel));
                }

                if (ingameCoinShow != null)
                {
                    // The coin display is hidden only while the game is in the garage state.
                    UnlockTypePanel.ToggleOjectActive(ingameCoinShow, InGame.single == null ||InGame.single.gamestate != InGame.GameState.InGarage);
                }
            }
        }

        /// <summary>
        /// 解除後呼叫，讓頁面再回到指定位置
        /// </summary>
        public void ReturnNest()
        {
            // A targetIndex of -1 turns off snapping in Update; with no bars there is nothing to
            // snap to.
            if (!allowAotoAdjustToNearst || list.Count == 0)
            {
                targetIndex = -1;
                return;
            }
            // Ties use >=, so when two bars are equally close, the later bar wins.
            targetIndex = 0;
            MissionBar best = list[0];
            for (int i = 0; i < list.Count; i++)
            {
                // Distances compare world-space y positions against point.
                if (Mathf.Abs(best.transform.position.y - point.position.y) >= Mathf.Abs(list[i].transform.position.y - point.position.y))
                {
                    best = list[i];
                    targetIndex = i;
                }
            }
            target = best;
        }
        [ContextMenu("ShowNewCompleteMission")]
        public void ShowNewCompleteMission()
        {
            if (toUnlockBar.Count > 0)
            {
                // The first queued bar is chosen, and bars are queued in list order.
                target = toUnlockBar[0];
                target.FillData();
                targetIndex = list.IndexOf(target);
                return;
            }
            ReturnNest();
        }

        public void ShowClaimTutorial()
        {
            // Only the first call picks a tutorial bar, and later calls do nothing.
            if (tutorialMissionBar != null)
                return;

            tutorialMissionBar = target;
            if (InGameTutorial.CheckTutorialTrigger(InGameTutorial.TutorialTarget.AchievementClaim))
            {
                if (claimTutorialButtonTrack != null)
                {
                    claimTutorialButtonTrack.targetTrackPositionTransform = tutorialMissionBar.claimButton.transform;
                    claimTutorialButtonTrack.TrackInfo();
                }

                DOVirtual.DelayedCall(0.5f, ()=> { if (claimTutorialButtonTrack != null) claimTutorialButtonTrack.TrackInfo(); }); //因為打開介面後，臨時有大幅操作，追蹤可能出現偏移，延遲再讀取一次。

                InGameTutorial.ShowTutorialWithDelay(InGameTutorial.TutorialTarget.AchievementClaim, 0.5f, false);
            }
        }

        public void OnTutorialClaim()
        {
            if (tutorialMissionBar != null)
            {
                // Invoking the button goes through the OnClaim listener added in LoadMission.
                tutorialMissionBar.claimButton.onClick.Invoke();
            }
        }



        public void OnClaim(MissionBar bar)
        {
            bar.OnClaim();

            // Once the bar reports no more toUnlockData, it leaves the queue, and Update waits for
            // its tween before showing the next one.
            if (bar.toUnlockData.Count == 0)
            {
                waitForTweenViewFinish = bar;
                toUnlockBar.Remove(bar);
            }
        }
        public static bool HasNewGet()
        {
            // This reads MissionSystem directly, so it can be checked without an instance of this
            // component.
            return MissionSystem.Sington().DetectAchievementComplete();
        }
    }
}
