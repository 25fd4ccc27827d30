/*
 * Widget panel whose Awake override is empty and whose OnDestroy calls the base DestroyWidget.
 */
using UnityEngine;
using UnityEngine.UI;
using milaTor.Widget;
using DG.Tweening;
using GameDataEditor;
using DarkTonic.MasterAudio;

public class AchievementPanelW : Widget {

    protected override void Awake(){}

	void OnDestroy ()
    {
        base.DestroyWidget();
    }
}
