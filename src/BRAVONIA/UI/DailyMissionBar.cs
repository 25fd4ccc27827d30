/*
 * One row in the daily mission list. FillData binds a GDEDailyMissionData and sets the localized
 * description, reward text, difficulty sprite, target value and an empty progress fill.
 * PlayGetAnim chains tweens: scale up, fill the bar, pop the check mark, and pay the reward. After
 * half a second it slides the row up 300 units and calls the callback. Every tween uses
 * SetUpdate(true), so it runs on unscaled time and keeps playing while timeScale is 0.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using I2.Loc;
using GameDataEditor;
using DarkTonic.MasterAudio;

namespace BRAVONIA.UI
{
    public class DailyMissionBar : MonoBehaviour
    {
        Localize describeTextLocalize;
        public Text describeText;
        public Text rewardMoneyText;
        public Text rewardMoneyText_Vip;
        public Transform yes;
        public GDEDailyMissionData data;
        public Transform mover;
        public Image hardLevelImage;
        public Sprite[] hardLevelSprite;
        public Sprite getSprite;
        public int ID;
        public Image fill;
        public GameObject newObj;

        InfoParamsLocalize targetTextParams;
        public Text targetText;

        void Start()
        {

        }

        public Vector3 choosedScale = new Vector3(1.1f, 1.1f, 1.1f);
        public float animSpeed = 1f;
        public void FillData(GDEDailyMissionData _Data)
        {
            data = _Data;
            yes.localScale = Vector3.zero;
            Localize.SetText(ref describeTextLocalize, describeText, _Data.missionType.missionTypeName);
            rewardMoneyText.text = "" + _Data.money;
            if (rewardMoneyText_Vip != null)
            {
                // The VIP label shows money times VipSystem's coin ratio; for example, 100 with a
                // ratio of 2 shows 200.
                rewardMoneyText_Vip.text = "" + _Data.money * VipSystem.Sington().GetCoinMultiRatio();
            }
            if (_Data.initValue > -1)
            {
                // Picks the sprite from initValue minus one, clamped into range. With 3 sprites, 1
                // gives index 0, 5 gives index 2, and 0 gives index 0. A value of -1 or below
                // picks a random sprite.
                hardLevelImage.sprite = hardLevelSprite[Mathf.Clamp((int)_Data.initValue - 1, 0, hardLevelSprite.Length - 1)];
            }
            else
            {
                hardLevelImage.sprite = hardLevelSprite[Random.Range(0, hardLevelSprite.Length)];
            }
            fill.fillAmount = 0;
            InfoParamsLocalize.SetParamsInfo(ref targetTextParams, targetText, "" + _Data.value);
            SetNew(false);
        }

        [ContextMenu("PlayGetAnim")]
        public void TestPlayAnim()
        {
            PlayGetAnim();
        }
        public void PlayGetAnim(System.Action _callBack = null)
        {
            mover.DOScale(choosedScale, 0.1f).SetEase(Ease.OutBack).SetUpdate(true).OnComplete(()=> 
            {
                fill.DOFillAmount(1, 0.2f).SetUpdate(true).OnComplete(()=> 
                {
                    yes.localScale = Vector3.zero;
                    yes.DOScale(Vector3.one, 0.2f).SetEase(Ease.OutBack).SetUpdate(true).OnComplete(()=> {
                        GetReward();
                        hardLevelImage.sprite = getSprite;
                        DOVirtual.DelayedCall((0.5f), () =>
                        {
                            MasterAudio.PlaySound("newscore");
                            mover.DOLocalMoveY(mover.localPosition.y + 300, 1).SetUpdate(true).OnComplete(()=> 
                            {
                                if (_callBack != null)
                                    _callBack();
                            });
                        });
                    });
                });
            });
                // Plays as soon as PlayGetAnim is called, alongside the first tween, not when the
                // chain ends.
                Main.Sington().Play2DSound("missionunlock", 1, 1, 0, 0);
        }



        void GetReward()
        {
            // The second argument tells the coin call whether this bar shows a VIP reward label.
            // isReward is set only once the chain reaches this step.
            Main.CheckVipAddCoin(data.money,rewardMoneyText_Vip != null);
            data.isReward = true;
            MasterAudio.PlaySound("buy");
        }
        

        /// <summary>
        /// Moves relative to the current local y, so calls stack; two MoveUp(61) calls lift the row
        /// 122 units.
        /// </summary>
        public void MoveUp(float moveDistance = 61, System.Action _callback = null)
        {
            mover.DOLocalMoveY(mover.localPosition.y + moveDistance, 0.2f).SetUpdate(true);
        }
        public void MoveDown(float moveDistance = 300, System.Action _callback = null)
        {
            mover.DOLocalMoveY(mover.localPosition.y - moveDistance, 0.2f).SetUpdate(true);
        }

        public void SetNew(bool isNew = true)
        {
            newObj.SetActive(isNew);
        }
    }
}
