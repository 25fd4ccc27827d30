/*
 * Drives the prize wheel panel around a lottery-coin count kept in the user data. Awake publishes
 * this instance as single, sets up the wheel game and hooks its start and finish events. A paid
 * spin hides the buttons, flies the lottery icon, then takes one coin and starts the round.
 * Afterwards CheckRewardOver either re-enables spinning or pops the panel and, in a game-over
 * state, shows the game-over menu.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using DarkTonic.MasterAudio;
using GameDataEditor;
using BRAVONIA.UI;
using milaTor.Widget;
using I2.MiniGames;

public class SpinPrizeWheelPanelControl : MonoBehaviour
{
    public static SpinPrizeWheelPanelControl single;
    public MiniGame pizzaWheel;
    public PrizeWheel _pizzaWheel;
    public GameObject normalPlayButton;
    public GameObject playWatchAdButton;
    public GameObject playButtonMask;
    public GameObject lottteryIcon;
    public GetAnim spineRewardGetAnim;
    public bool autoCloseIfNoAdAvalile = true;
    public GameObject closeButton;
    public CoinExplode coinEffect;
    public ONOFFColors watchAdSplinState;
    public GetRewardAnim moveRewardAnim;

    [SerializeField]
    bool preWasWatchAd;
    public bool waitForReLift;

    public void Awake()
    {
        single = this;

        pizzaWheel.SetupGame();
        _pizzaWheel._OnStartSpinning.AddListener(StartSpine);
        _pizzaWheel._OnFinishSpinning.AddListener(FinishSpinning);

        ToggleSpinButton(true);
    }
    public void ValidateRound()
    {
        if (Main.Sington().GetUserData().lotteryCoin > 0)
        {
            StartSpine();
            FlyingMoneyManage.GetSigleton().PlayAnim(
                lottteryIcon, FlyPathType.LotteryUse, 0.5f, 1.0f,
                () =>
                {
                    Main.Sington().GetUserData().lotteryCoin -= 1;
                    pizzaWheel.StartRound();
                }
                , false
                ,true, UIParticlesManage.single.congratulationParticle
                );
        }
    }

    public void ValidateRound_NotSpendCash()
    {
        pizzaWheel.StartRound();
    }

    public void StartSpine()
    {
        single = this;

        ToggleSpinButton(false);
    }

    public void ToggleSpinButton(bool canSpin)
    {
        // With no coins left, a spin needs an ad. preWasWatchAd is captured only when enabling, so
        // during a spin the button visible before it stays shown. Example: with one coin the
        // normal button shows and stays shown while spinning, even after the coin is spent; the
        // next enable, at zero coins, shows the ad button.
        bool isAdTicket = Main.Sington().GetUserData().lotteryCoin <= 0;
        if (canSpin)
        {
            preWasWatchAd = isAdTicket;
        }
        if (watchAdSplinState!=null)
        watchAdSplinState.SetItemsColor(isAdTicket);
        normalPlayButton.ToggleOjectActive(!canSpin&&!preWasWatchAd || canSpin&&!isAdTicket);
        playWatchAdButton.ToggleOjectActive(!canSpin&&preWasWatchAd || canSpin&&isAdTicket);
        closeButton.ToggleOjectActive(canSpin);
        playButtonMask.SetActive(!canSpin);
    }

    public void FinishSpinning(int number)
    {

    }

    public void CheckRewardOver()
    {
        Debug.Log("CheckRewardOver");

        // && binds tighter than ||: spinning stays open if coins remain, or if an ad button exists
        // and either auto-close is off or a rewarded ad is ready.
        if (Main.Sington().GetUserData().lotteryCoin > 0 ||
            playWatchAdButton != null && (!autoCloseIfNoAdAvalile ||
             //if can play Ad
             SDKManager.Instance().IsRewardAdReady())
        )
        {
            single.ToggleSpinButton(true);
        }
        else
        {
            single.RewardOverWithoutCheck();
        }
    }

    public void RewardOverWithoutCheck()
    {
        WidgetManager.Instance.Pop(WidgetName.SpinPrizeWheelPanel, true);

        if (InGame.single.gamestate == InGame.GameState.GameOver)
        {
            InGame.single.ShowGameOverMenu();
        }
    }

}
