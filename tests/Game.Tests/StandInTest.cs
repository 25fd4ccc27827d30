using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of every test: the engine's static state is shared, so each test starts from a reset stand-in.
/// </summary>
public abstract class StandInTest : IDisposable
{
    /// <summary>The tests keep a save folder of their own, per test process, so that Reset never deletes a player's save.</summary>
    static StandInTest()
    {
        StandIn.PersistentDataPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "unity-standin-test-" + Environment.ProcessId);
    }

    protected StandInTest()
    {
        StandIn.Reset();
    }

    public void Dispose()
    {
        StandIn.Reset();
    }

    /// <summary>A returning player: every tutorial is saved as seen but the given ones.</summary>
    protected static void SeeEveryTutorialBut(params InGameTutorial.TutorialTarget[] unseen)
    {
        foreach (InGameTutorial.TutorialTarget t in Enum.GetValues(typeof(InGameTutorial.TutorialTarget)))
        {
            if (Array.IndexOf(unseen, t) < 0)
            {
                InGameTutorial.SetTutorialTrigger(t);
            }
        }
    }

    /// <summary>A returning player (every tutorial seen but the given ones) starts the game and waits in the garage.</summary>
    protected static void StartInTheGarage(params InGameTutorial.TutorialTarget[] unseen)
    {
        SeeEveryTutorialBut(unseen);
        Scenes.Start();
        StandIn.RunSeconds(3);
    }

    /// <summary>The garage's fold-out menu button, then wait for the menu's buttons to show.</summary>
    protected static void OpenTheGarageMenu()
    {
        StandIn.Click(UnityEngine.Object.FindObjectOfType<BRAVONIA.UI.MenuButton>().threeStateButton._button.gameObject);
        StandIn.RunSeconds(0.5f);
    }

    /// <summary>The garage's play button, then go on the pet panel.</summary>
    protected static void PlayFromTheGarage()
    {
        StandIn.Click(BRAVONIA.UI.Garage.single.playButton.gameObject);
        StandIn.RunSeconds(0.5f);
        StandIn.Click(milaTor.Widget.WidgetManager.Instance.GetWidget(milaTor.Widget.WidgetName.PetBuyPanel).GetComponent<PetBuyPanel>().goButton.gameObject);
    }

    /// <summary>A UI tween named tweenName that scales its object from zero to one on show and back on hide.</summary>
    protected static T ScaleTween<T>(string name, string tweenName) where T : UITween
    {
        T t = new GameObject(name).AddComponent<T>();
        t.tweenType = UITween.UITweenType.uiScale;
        t.tweenName = tweenName;
        t.showStartScale = Vector3.zero;
        t.showTargetScale = Vector3.one;
        t.hideScale = Vector3.zero;
        return t;
    }
}
