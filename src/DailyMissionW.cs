/*
 * Same shape: Awake is overridden to do nothing, and OnDestroy hands cleanup to DestroyWidget.
 */
using UnityEngine;
using UnityEngine.UI;
using milaTor.Widget;
using DG.Tweening;
using GameDataEditor;
using DarkTonic.MasterAudio;

public class DailyMissionW : Widget {

    protected override void Awake(){}

	void OnDestroy ()
    {
        base.DestroyWidget();
    }
}
