/*
 * Plays show or hide tweens for every id in ids when the pointer event chosen by type reaches this
 * object, while the other two pointer handlers do nothing.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace milaTor.Widget
{
public class UITBtnTrigger : MonoBehaviour, IPointerClickHandler, IPointerUpHandler, IPointerDownHandler
{
	public enum UITweenButtonEventType
	{
		OnClick,
		OnUp,
		OnDown
	}

	public UITweenButtonEventType type;
	public bool useShow = true;
	public string[] ids = new string[] { "" };

	public void OnPointerDown(PointerEventData eventData)
	{
		if (type == UITweenButtonEventType.OnDown)
		{
			Trigger();
		}
	}

	public void OnPointerUp(PointerEventData eventData)
	{
		if (type == UITweenButtonEventType.OnUp)
		{
			Trigger();
		}
	}

	public void OnPointerClick(PointerEventData eventData)
	{
		if (type == UITweenButtonEventType.OnClick)
		{
			Trigger();
		}
	}

	private void Trigger()
	{
		for (int i = 0; i < ids.Length; i++)
		{
			// useShow is read for each id, so all ids get the same direction: ShowTween when true,
			// HideTween when false.
			if (useShow)
			{
				UITween.ShowTween(ids[i], true);
			}
			else
			{
				UITween.HideTween(ids[i], true);
			}
		}
	}
}
}
