/*
 * Animates a floating reward label in three chained stages: a clone of targetText rises,
 * optionally flies to a FinalPosition anchor, then fades out and is destroyed. animTime is split
 * by fraction: moveUpTimePecent for rising, disappearTimepesent for fading and the remainder for
 * flying. The static PlayRewardAnim helpers set a label's text, start the animation and run a
 * callback after animTime, or at once when no animator is given. All tweens use unscaled time.
 */
using DarkTonic.MasterAudio;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class GetRewardAnim : MonoBehaviour
{

    public float animTime = 2;
    public float moveUpDistance = 40;
    public float moveUpTimePecent = 0.5f;
    float disappearTimepesent = 0.1f;
    public Ease loopType = Ease.OutExpo;
    

    public FinalPosition.PositionType finalPositionType;
    public bool playAnim2 = true;


    public Transform targetText;


    // Use this for initialization
    void Start()
    {

    }


    [ContextMenu("PlayAnim")]
    public void PlayAnim()
    {
        if (targetText)
        {
            // The clone is what animates, so targetText stays as a reusable template; it is
            // activated in case the template is hidden.
            var _targetObj = Instantiate(targetText, targetText.position, targetText.rotation);
            _targetObj.gameObject.SetActive(true);
            // The clone keeps the template's parent and normal scale so it starts where the
            // template sits.
            _targetObj.SetParent(targetText.parent);
            _targetObj.localScale = Vector3.one;
            _targetObj.DOLocalMoveY(_targetObj.localPosition.y + moveUpDistance, animTime * moveUpTimePecent).SetUpdate(true)
                        .OnComplete(() =>
                        {
                            Anim2(_targetObj);
                        });
        }
    }


    public void Anim2(Transform _targetObj)
    {
        // Fly time is what remains of animTime; with 2 s, 0.5 rising and 0.1 fading, the fly lasts
        // 2 × 0.4 = 0.8 s.
        var animTimeOffset = animTime * (1 - moveUpTimePecent - disappearTimepesent);

        var finalTarget = FinalPosition.GetFinalPosition(finalPositionType);
        // Without an anchor, or with playAnim2 off, the label goes straight to fading and finishes
        // before animTime ends.
        if (finalTarget != null && playAnim2)
        {
            _targetObj.SetParent(finalTarget.transform);
            _targetObj.DOMove(finalTarget.transform.position, animTimeOffset).SetUpdate(true).OnComplete(() =>
            {
                Anim3(_targetObj);
            }).SetEase(loopType);
        }
        else
        {
            Anim3(_targetObj);
        }

    }


    public void Anim3(Transform _targetObj)
    {
        // A CanvasGroup is added when missing so the whole label, children included, fades
        // together.
        var _group = _targetObj.GetComponent<CanvasGroup>();
        if (_group == null)
        {
            _group = _targetObj.gameObject.AddComponent<CanvasGroup>();
        }
        _group.DOFade(0, animTime * disappearTimepesent).SetUpdate(true)
        .OnComplete(() =>
        {
            Destroy(_targetObj.gameObject);
        });
    }

    /// <summary>
    /// 播放奖励动画,同时出现数字的文本
    /// </summary>
    /// <param name="count"></param>
    /// <param name="rewardValueText"></param>
    /// <param name="rewardValueAction">显示文字Action</param>
    public static void PlayRewardAnim(int count, Text rewardValueText, GetRewardAnim anim, System.Action rewardValueAction)
    {
        // A count of 5 becomes the label "+5".
        PlayRewardAnim("+"+count.ToString(), rewardValueText, anim, rewardValueAction);
    }



    /// <summary>
    /// 播放奖励动画,同时出现数字的文本
    /// </summary>
    /// <param name="info"></param>
    /// <param name="rewardValueText"></param>
    /// <param name="rewardValueAction">显示文字Action</param>
    public static void PlayRewardAnim(string info, Text rewardValueText, GetRewardAnim anim, System.Action rewardValueAction)
    {
        if (anim != null)
        {
            if (rewardValueText != null)
            {
                rewardValueText.text = info;
            }

            anim.PlayAnim();
            // The callback is timed by animTime alone and not by the tween chain, in unscaled
            // time.
            DOVirtual.DelayedCall(anim.animTime, () =>
            {
                InvokeAction(rewardValueAction);
            }, true);
        }
        else
        {
            InvokeAction(rewardValueAction);
        }
    }

    /// <summary>
    /// 必要的调用给Action,不会报异常
    /// </summary>
    /// <param name="action"></param>
    public static void InvokeAction(System.Action action)
    {
        if (action != null)
        {
            action();
        }
    }



}
