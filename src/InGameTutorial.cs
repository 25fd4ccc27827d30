/*
 * Runs one-time tutorial prompts. Each instance adds itself to a static list in Awake and holds
 * items that pair a target with show and finish events and an optional time freeze. The static
 * methods walk the registered instances: a show goes to the first instance that has the target,
 * and a finish goes to every instance where that target is active. Whether a target has been seen
 * is stored in PlayerPrefs under the class name followed by the target name, where 1 means seen
 * and a missing key means not yet shown. The delayed variants block clicks through the click mask
 * for slightly longer than the delay before they act.
 */
using UnityEngine;
using UnityEngine.Events;
using DG.Tweening;
using System.Collections.Generic;
using ExtensityMethodLibrary;

public class InGameTutorial : MonoBehaviour
{

	/// <summary>
	/// Shared registry filled by Awake. Destroyed instances leave null entries, which the static
	/// loops remove as they iterate.
	/// </summary>
	public static List<InGameTutorial> tutorials = new List<InGameTutorial>();

	[System.Serializable]
	public enum TutorialTarget
	{
		None,
		Pet,
		Gun,
		Blance,
		FirstPurchase,
		DailyBouns,
		FreeNos,
		GameStart,
		StationReward,
		ChangeGun,
		ChangeSaw,
		UpgradeRotation,
		MenuButton,
		AchievementClaim,
		ChangeGunCustom,
		ChangeSawCustom,
		ChangeUpgradeCustom,
		AchievementButton,
		GameStartAfterUpgrade,
		UpgradeWheel,
		UpgradeMoto,
		UpgradeNos,
		UpgradeLuck,
		FlipStunt,
        FlipStuntLeft,
        FlipStuntRight
    }

	/// <summary>
	/// Target that this instance is currently showing, or None when idle. OnShowTutorial sets it
	/// and OnFinishTutorial clears it.
	/// </summary>
	public TutorialTarget currentTutorial;
	public List<TutorialItems> items = new List<TutorialItems>();
	[System.Serializable]
	public class TutorialItems
	{
		public TutorialTarget target;
		[ReadOnlyAttribute]public string displayName = "";
		[SerializeField]UnityEvent showEvent = new UnityEvent();
		[SerializeField]UnityEvent finishEvent = new UnityEvent();
		/// <summary>
		/// When true, Show sets TimeManager.scale to 0 and Finish sets it back to 1, so a frozen
		/// tutorial keeps time stopped until it is finished.
		/// </summary>
		public bool freezeTime = true;

		public void Show()
		{
			if (freezeTime) {
				TimeManager.scale = 0;
			}
			if (showEvent != null)
				showEvent.Invoke ();
		}

		public void Finish()
		{
			if (freezeTime) {
				TimeManager.scale = 1;
			}
			if (finishEvent != null )
				finishEvent.Invoke ();
		}
	}

	public void Awake()
	{
		tutorials.Add (this);
	}


	/// <summary>
	/// Returns the first item whose target matches, or null for None or when no item has that
	/// target. If two items share a target, the later one is never reached.
	/// </summary>
	public TutorialItems this[TutorialTarget target]
	{
		get{ 
			if (target != TutorialTarget.None) {
				for (int i = 0; i < items.Count; i++)
				{
					if (items[i].target == target)
						return items[i];
				}
			}
			return null;
		}
	}

	/// <summary>
	/// The trigger is saved and currentTutorial is cleared before finishEvent runs, so listeners
	/// that call IsInTutorial already see this tutorial as over.
	/// </summary>
	public void OnFinishTutorial()
	{
		TutorialItems tutorial = this [currentTutorial];
		if (tutorial != null) {
			SetTutorialTrigger (currentTutorial);
			currentTutorial = TutorialTarget.None;
			tutorial.Finish ();
		}
	}

	/// <summary>
	/// Returns false and leaves currentTutorial unchanged when this instance has no item for the
	/// target.
	/// </summary>
	public bool OnShowTutorial(TutorialTarget target)
	{
		TutorialItems tutorial = this [target];
		if(tutorial != null){
			currentTutorial = target;
			tutorial.Show ();
			return true;
		}
		return false;
	}

	/// <summary>
	/// True means the target has not been seen yet: the stored value defaults to 0 when the key is
	/// absent, and SetTutorialTrigger writes 1.
	/// </summary>
	public static bool CheckTutorialTrigger(TutorialTarget target)
	{
		int triggerInt = PlayerPrefs.GetInt (typeof(InGameTutorial).ToString() + target.ToString(), 0);
		return triggerInt == 0;
	}

	/// <summary>
	/// Shows the target only on the first encounter. Returns false if it was already seen or if no
	/// registered instance has the target.
	/// </summary>
	public static bool CheckAndShowTutorialTrigger(TutorialTarget target, bool requireWaitForAction = false)
	{
		bool isFistStart = CheckTutorialTrigger (target);
		if (isFistStart)
			isFistStart = ShowTutorial (target, requireWaitForAction);
		return isFistStart;
	}

	public static void CheckAndShowTutorialTrigger(TutorialTarget target,float delayTime, bool requireWaitForAction = false)
	{

		// Masks clicks for delayTime + 0.1 seconds, e.g. 0.6 s for a 0.5 s delay, so input stays
		// blocked until just after the delayed check runs.
		InGame.single.clickMask.SetMaskTime (delayTime + 0.1f);
		DOVirtual.DelayedCall (delayTime, () =>
			{
				CheckAndShowTutorialTrigger (target, requireWaitForAction);
			}
		);
	}

	public static bool ShowTutorial(TutorialTarget target, bool requireWaitForAction = false)
	{
		

		bool showOK = false;
		// Stops at the first instance that accepts the target. With requireWaitForAction set, the
		// trigger is not saved here but later, when OnFinishTutorial runs.
		for (int i = 0; i < tutorials.Count; i++) {
			if (tutorials [i] != null) {
				if (tutorials[i].OnShowTutorial (target)) {
					showOK = true;
					break;
				}
			} else
			{
				// Removing at i and stepping i back keeps the entry that slides into slot i from
				// being skipped.
				tutorials.RemoveAt (i);
				i--;
			}
		}
		if( showOK && !requireWaitForAction)
			SetTutorialTrigger (target);
		return showOK;

	}

	public static void ShowTutorialWithDelay(TutorialTarget target,float delayTime, bool requireWaitForAction = false)
	{
		
		InGame.single.clickMask.SetMaskTime (delayTime + 0.1f);
		DOVirtual.DelayedCall (delayTime, () =>
			{
				ShowTutorial(target, requireWaitForAction);
			}
		);
	}

	/// <summary>
	/// None acts as a wildcard that finishes every active tutorial. Unlike ShowTutorial, this loop
	/// does not stop at the first match.
	/// </summary>
	public static bool FinishTutorial(TutorialTarget target)
	{
		bool finishOK = false;
		for (int i = 0; i < tutorials.Count; i++) {
			if (tutorials [i] != null) {
				if (tutorials [i].currentTutorial != TutorialTarget.None) {
					if (tutorials [i].currentTutorial == target || target == TutorialTarget.None) {
						tutorials [i].OnFinishTutorial ();
						finishOK = true;
					}
				}
			} else {
				tutorials.RemoveAt (i);
				i--;
			}
		}
		return finishOK;
	}

	/// <summary>
	/// Uses the same matching as FinishTutorial, so None asks whether any tutorial is active. It
	/// also prunes null entries.
	/// </summary>
	public static bool IsInTutorial(TutorialTarget target)
	{
		bool result = false;
		for (int i = 0; i < tutorials.Count; i++) {
			if (tutorials [i] != null) {
				if (tutorials [i].currentTutorial != TutorialTarget.None) {
					if (tutorials [i].currentTutorial == target || target == TutorialTarget.None) {
						result = true;
					}
				}
			} else {
				tutorials.RemoveAt (i);
				i--;
			}
		}
		return result;
	}

	public static void SetTutorialTrigger(TutorialTarget target)
	{
		PlayerPrefs.SetInt (typeof(InGameTutorial).ToString() + target.ToString(), 1);
	}

	/// <summary>
	/// Deletes the seen flag of every name returned by EnumValues, so each tutorial can trigger
	/// again.
	/// </summary>
	public static void ResetTutorial()
	{
		List<string> types = ExtensityMethod.EnumValues (typeof(InGameTutorial.TutorialTarget));
		for (int i = 0; i < types.Count; i++) {
			PlayerPrefs.DeleteKey (typeof(InGameTutorial).ToString() + types[i]);
		}
	}
}
