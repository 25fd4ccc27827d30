/*
 * Each frame shows hasObject or noObject depending on whether SDKManager reports a promotion
 * loaded for the button's dialog type. While hasObject is shown, yoAnimation plays once every
 * timeDuration unscaled seconds, and each finished play triggers the named UI tween and restarts
 * the wait.
 */
using PromotSystem;
using milaTor.Widget;
using UnityEngine;

public class MoreGameAnimation : MonoBehaviour {
	[SerializeField]
	private MoreGameButton _moreGameButton;
	/// <summary>
	/// Falls back to a child MoreGameButton when none is serialized.
	/// </summary>
	public MoreGameButton moreGameButton {
		get {
			if (_moreGameButton == null) {
				_moreGameButton = GetComponentInChildren<MoreGameButton>();
			}
			return _moreGameButton;
		}
	}

    bool currentPromotFlag = false;

    public GameObject hasObject;
	public GameObject noObject;

	// Use this for initialization
	void Start () {
		// The timer starts full, so the first play begins on the first frame hasObject is shown
		// after more time passes.
		timer = timeDuration;
	}

    public float timeDuration;
    public string uitweenname = "yojoShake";
    float timer;
    bool isPlaying;
    public UiAnimation yoAnimation;

    // Update is called once per frame
    void Update () {
        currentPromotFlag = SDKManager.CheckMoreGameHadLoadPromot(moreGameButton.dialogType);

        hasObject.SetActive(currentPromotFlag);
        noObject.SetActive(!currentPromotFlag);

        if (hasObject.activeInHierarchy || hasObject.activeSelf)
        {
            timer += Time.unscaledDeltaTime;
            // isPlaying blocks a restart while the animation runs; EndPlayAnimation clears it and
            // zeroes the timer.
            if (!isPlaying && timer > timeDuration)
            {
                isPlaying = true;
                yoAnimation.PlayOnce(EndPlayAnimation, true);
            }
        }
	}

    public void EndPlayAnimation()
    {
        timer = 0;
        isPlaying = false;
        milaTor.Widget.UITween.ShowTween(uitweenname, true);
    }
}
