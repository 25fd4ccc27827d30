/*
 * Base for on-screen counters that poll targetValue every 0.2 s and roll the displayed number
 * toward it over one second. Subclasses override targetValue. The first poll after enable shows
 * the value directly; later changes start DoAnim and lock polling through FreshFlag until the roll
 * ends. While a roll runs in the garage game state the scroll sound is switched on, and disabling
 * stops polling and the sound.
 */
using DarkTonic.MasterAudio;
using milaTor.Widget;
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class NumberShowWithAnim : MonoBehaviour
{

    /// <summary>
    /// Last target value seen, used to detect changes.
    /// </summary>
    [SerializeField, ReadOnly]
    int money = 232;

    [SerializeField, ReadOnly]
    bool firstEnter = true;

    /// <summary>
    /// False while a roll is running; polls are ignored until DoAnim's callback sets it back.
    /// </summary>
    [SerializeField, ReadOnly]
    bool FreshFlag = true;


    public Text text;

    [SerializeField]
    string scrollSoundEffect = "";
    AudioSource scrollSound;
    Coroutine updateRoutine;
    virtual protected void Start()
    {
    }

    public virtual void OnEnable()
    {
        // Both flags are reset so a roll interrupted before its callback cannot leave polling
        // locked, and the first poll jumps straight to the current value.
        firstEnter = true;
        FreshFlag = true;
        StartUpdate();
    }

    public virtual void OnDisable()
    {
        StopUpdate();
        ToggleSound(false);
    }

    public void StartUpdate()
    {
        updateRoutine = StartCoroutine(DoUpdate());
    }
    public void StopUpdate()
    {
        if (updateRoutine != null)
        {
            StopCoroutine(updateRoutine);
            updateRoutine = null;
        }
    }

    float updateInterval = 0.2f;
    

    /// <summary>
    /// Base counters always target 0.
    /// </summary>
    public virtual int targetValue
    {
        get
        {
            return 0;
        }
    }
    public IEnumerator DoUpdate()
    {
        while (true)
        {
            if (TimeManager.scale == 0)
            {
                // When TimeManager.scale is 0 the 0.2 s spacing is measured in real time.
                yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(updateInterval));
            }
            else
            {
                yield return new WaitForSeconds(updateInterval);
            }

            FreashCoins(targetValue);
        }

    }

    /// <summary>
    /// 更新数字动画
    /// </summary>
    /// <param name="targetNumber"></param>
    public void FreashCoins(int targetNumber)
    {
        if (!FreshFlag)
        {
            return;
        }

        if (firstEnter)
        {
            text.text = targetNumber.ToString();
            money = targetNumber;
            firstEnter = false;
        }


        // money is updated before the roll, so a value that changes mid-roll is caught on the
        // first poll after the lock lifts.
        if (targetNumber != money)
        {
            FreshFlag = false;

            money = targetNumber;
            // The roll starts from the number currently in the text, which must parse as an int.
            var cmoney = int.Parse(text.text.ToString());

            StartCoroutine(DoAnim(text,
                                    cmoney,
                                    targetNumber,
                                    1, () =>
            {
                FreshFlag = true;
            }));


            if (!string.IsNullOrEmpty(scrollSoundEffect))
            {
                MasterAudio.PlaySound(scrollSoundEffect);
            }
        }

    }

    private void Update()
    {
        // The sound is on only while a roll is running and the game is in the garage state.
        ToggleSound(!FreshFlag && InGame.single.gamestate == InGame.GameState.InGarage);
    }

    public void ToggleSound(bool flag)
    {
        if (string.IsNullOrEmpty(scrollSoundEffect))
        {
            return;
        }
        SoundSetting.CheckAndToggleSoundEffect(ref scrollSound, scrollSoundEffect, flag);
    }

    public IEnumerator DoAnim(Text numberText, int from, int to, float time = 2f, Action callback = null)
    {
        float timer = 0f;
        while (timer <= time)
        {
            if (TimeManager.scale == 0)
            {
                timer += Time.unscaledDeltaTime;
            }
            else
            {
                timer += Time.deltaTime;
            }

            // Linear roll: from 100 to 200 over 1 s, a timer of 0.25 gives 125; the line after the
            // loop snaps to the exact target.
            numberText.text = ((int)(from + timer / time * (to - from))).ToString();
            yield return null;
        }
        numberText.text = to.ToString();
        if (callback != null)
        {
            callback();
        }
    }

    /// <summary>
    /// Wait helper measured with realtimeSinceStartup, unaffected by the time scale.
    /// </summary>
    public static class CoroutineUtil
    {
        /// <summary>
        /// RealTime版Yield
        /// </summary>
        /// <param name="time"></param>
        /// <returns></returns>
        public static IEnumerator WaitForRealSeconds(float time)
        {
            float start = Time.realtimeSinceStartup;
            while (Time.realtimeSinceStartup < start + time)
            {
                yield return null;
            }
        }
    }
}
