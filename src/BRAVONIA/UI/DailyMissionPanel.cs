/*
 * Builds and plays the daily mission list. IntPanel creates one bar per mission in Main's list.
 * For each mission already marked isUnlock, it adds a fresh mission from Main, registers it with
 * MissionSystem, shows it as a new bar and saves. It then turns the layout group off so bars can
 * be tweened freely. ShowMissionComplete plays each finished bar's animation in turn and moves
 * later bars up. When none remain, Next becomes interactable and finished missions are removed
 * from Main.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using GameDataEditor;
using DarkTonic.MasterAudio;
using UnityEngine.UI;

namespace BRAVONIA.UI
{
    public class DailyMissionPanel : MonoBehaviour
    {
        public List<Mission> missionTypes;
        public List<GDEDailyMissionData> missionDatas;
        public GameObject barPrefab;
        public List<DailyMissionBar> bars;
        public List<DailyMissionBar> toUnlockbars;
        public LayoutGroup barParentLayoutGroup;
        public Transform barParent;
        public System.Action showOver;
        public Button nextButton;
        public Button BgCloseButton;
        public Button backButton;
        /// <summary>
        /// Once Next is required, ShowNextButton(false) is ignored, so the back and
        /// background-close controls stay disabled.
        /// </summary>
        bool requireNextButton = false;
        public bool showMissionComplete = true;
        public Color nextButtonDisColor = Color.black;

        public void ToggleLayoutGroup(bool isEnabled)
        {
            // Fetched from barParent when not assigned in the inspector.
            if(barParentLayoutGroup == null)
            {
                barParentLayoutGroup = barParent.GetComponent<LayoutGroup>();
            }
            if (barParentLayoutGroup != null)
            {
                if (barParentLayoutGroup.enabled != isEnabled)
                {
                    barParentLayoutGroup.enabled = isEnabled;
                }
            }
        }

        private void Start()
        {
            IntPanel();
            nextButton.interactable = false;
            // Next stays non-interactable until ShowMissionComplete runs out of bars to animate.
            nextButton.onClick.AddListener(OnNext);
            ShowNextButton(false);
        }

        public void ShowNextButton(bool _show = true)
        {
            if (requireNextButton && !_show)
                return;
            requireNextButton = _show;
            nextButton.gameObject.SetActive(_show);
            BgCloseButton.enabled = !_show;
            UnlockTypePanel.ToggleOjectActive(backButton, !_show);
        }


        [ContextMenu("SetTestUnlockBar")]
        public void SetTestUnlockBar()
        {
            if(toUnlockbars.Count > 0)
            {
                toUnlockbars[0].data.isUnlock = true;
            }
            if(toUnlockbars.Count == 0 && bars.Count > 0)
            {
                int bar = Random.Range(0, bars.Count);
                // A bars index is used on missionDatas, which assumes both lists keep the order
                // IntPanel builds.
                missionDatas[bar].isUnlock = true;
                toUnlockbars.Add(bars[bar]);
            }
        }

        [ContextMenu("IntPanel")]
        public void IntPanel()
        {
            ToggleLayoutGroup(true);
            for (int i = 0; i < bars.Count; i++)
            {
                // Destroy takes effect at the end of the frame, and the list is cleared right
                // after, so old bars are never touched again.
                Destroy(bars[i].gameObject);
            }
            toUnlockbars.Clear();
            bars.Clear();
            barPrefab.SetActive(false);
            // Holds Main's list itself, not a copy, so the missions added below appear in
            // missionDatas too.
            missionDatas = Main.Sington().dailyMissions;
            for (int i = 0; i < missionDatas.Count; i++)
            {
                var bar = CopyObj(barPrefab, missionDatas[i]);
                bar.ID = i;
                bars.Add(bar);
                if (showMissionComplete)
                {
                    if (missionDatas[i].isUnlock)
                    {
                        toUnlockbars.Add(bar);
                    }
                }
            }

            // Adds one new mission per finished one. For example, 3 missions with 1 finished gives
            // 4 bars, the new one at ID 3.
            for (int i = 0; i < toUnlockbars.Count; i++)
            {
                GDEDailyMissionData data = Main.Sington().GetNewDailyMission();
                Main.Sington().dailyMissions.Add(data);
                MissionSystem.Sington().AddDailyMissionList(data);
                var bar = CopyObj(barPrefab, data);
                bars.Add(bar);
                bar.ID = bars.Count - 1;
                bar.SetNew();
            }
            if (toUnlockbars.Count > 0)
            {
                Main.Sington().SaveDailyMissions();
            }
            // The layout places the bars first. After 0.1 s it is switched off so MoveUp and the
            // slide-out tweens aren't overridden, and completion starts at 0.2 s.
            DOVirtual.DelayedCall(0.1f, () => { ToggleLayoutGroup(false); });
            if (showMissionComplete)
            {
                DOVirtual.DelayedCall(0.2f, () => { ShowMissionComplete(); });
            }
        }


        [ContextMenu("ShowMissionComplete")]
        public void ShowMissionComplete()
        {
            if (toUnlockbars.Count > 0)
            {
                toUnlockbars[0].PlayGetAnim(() =>//解锁任务后移动
                {
                    for (int j = 0; j < bars.Count; j++)
                    {
                        if (bars[j].ID > toUnlockbars[0].ID)
                        {
                            // The shift is the spacing between the first two bars, measured each
                            // time, so at least two bars are needed here.
                            bars[j].MoveUp((Mathf.Abs(bars[1].transform.localPosition.y - bars[0].transform.localPosition.y)));
                        }
                    }
                    // Removes the played bar, then recurses, so each bar animates only after the
                    // previous one's slide-out callback.
                    toUnlockbars.Remove(toUnlockbars[0]);
                    ShowMissionComplete();
                });
            }
            else
            {
                nextButton.interactable = true;
                // Calls RemoveFinishDailyMission repeatedly until it returns null.
                while (Main.Sington().RemoveFinishDailyMission() != null) { }
            }
        }

        public void OnNext()
        {
            if (showOver != null)
                showOver();
        }

        /// <summary>
        /// Instantiates a copy under barParent and resets its scale to one after parenting, since
        /// SetParent keeps world scale. It then fills the copy with the given data.
        /// </summary>
        public DailyMissionBar CopyObj(GameObject _prefab, GDEDailyMissionData _data)
        {
            //数据，表现分离
            GameObject barObject = Instantiate(_prefab);
            barObject.SetActive(true);
            var bar = barObject.GetComponent<DailyMissionBar>();
            bar.transform.SetParent(barParent);
            barObject.transform.localScale = Vector3.one;
            //关联数据
            bar.FillData(_data);
            return bar;
        }
    }
}
