// Stand-in for the Unity engine: the host's pointer input to the UI (what Unity's input module does).
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public static partial class StandIn
    {
        // A press for each pressed object, as Unity keeps one for each pointer: a release reaches its own press.
        static readonly Dictionary<GameObject, PointerEventData> s_Presses = new Dictionary<GameObject, PointerEventData>();

        internal static bool UIPointerDown => s_Presses.Count > 0;

        static partial void ResetUI()
        {
            EventSystem.current = null;
            s_Presses.Clear();
        }

        // A press and release on go: PointerDown, PointerUp, then PointerClick if the same object takes both.
        public static void Click(GameObject go)
        {
            PointerDown(go);
            PointerUp(go);
        }

        public static void PointerDown(GameObject go)
        {
            if (!Hittable(go))
            {
                return;
            }
            var data = NewPointerData(go);
            data.pressPosition = data.position;
            data.eligibleForClick = true;
            data.clickCount = 1;
            data.clickTime = Time.unscaledTime;
            data.rawPointerPress = go;
            GameObject pressed = ExecuteHierarchy<IPointerDownHandler>(go, data, (h, d) => h.OnPointerDown(d));
            data.pointerPress = pressed != null ? pressed : HandlerOf<IPointerClickHandler>(go);
            s_Presses[go] = data;
        }

        public static void PointerUp(GameObject go)
        {
            if (go == null || !s_Presses.Remove(go, out PointerEventData data) || data.pointerPress == null)
            {
                return;
            }
            GameObject over = Hittable(go) ? go : null;
            if (over != null)
            {
                data.position = Position(over);
            }
            GameObject pressed = data.pointerPress;
            Execute<IPointerUpHandler>(pressed, data, (h, d) => h.OnPointerUp(d));
            if (data.eligibleForClick && over != null && HandlerOf<IPointerClickHandler>(over) == pressed)
            {
                Execute<IPointerClickHandler>(pressed, data, (h, d) => h.OnPointerClick(d));
            }
            data.eligibleForClick = false;
            data.pointerPress = null;
            data.rawPointerPress = null;
        }

        // A finger drag by delta on go in one go: BeginDrag, Drag, EndDrag on the first drag handler up from go.
        public static void Drag(GameObject go, Vector2 delta)
        {
            GameObject target = Hittable(go) ? HandlerOf<IDragHandler>(go) : null;
            if (target == null)
            {
                return;
            }
            var data = NewPointerData(go);
            data.pressPosition = data.position;
            data.pointerDrag = target;
            data.delta = delta;
            data.dragging = true;
            Execute<IBeginDragHandler>(target, data, (h, d) => h.OnBeginDrag(d));
            data.position = new Vector2(data.position.x + delta.x, data.position.y + delta.y);
            Execute<IDragHandler>(target, data, (h, d) => h.OnDrag(d));
            data.dragging = false;
            Execute<IEndDragHandler>(target, data, (h, d) => h.OnEndDrag(d));
        }

        static PointerEventData NewPointerData(GameObject go)
        {
            return new PointerEventData(EventSystem.current)
            {
                position = Position(go),
                pointerEnter = go,
                pointerId = -1,
                button = PointerEventData.InputButton.Left
            };
        }

        static Vector2 Position(GameObject go)
        {
            Vector3 p = go.transform.position;
            return new Vector2(p.x, p.y);
        }

        // Active in the scene, not scaled to nothing (a zero scale in its hierarchy leaves no area to hit)
        // and not under a CanvasGroup that lets rays through.
        static bool Hittable(GameObject go)
        {
            if (go == null || !go.activeInHierarchy)
            {
                return false;
            }
            Vector3 scale = go.transform.lossyScale;
            return scale.x != 0f && scale.y != 0f && CanvasGroup.Allow(go.transform, g => g.blocksRaycasts);
        }

        static bool ShouldSend(Component c)
        {
            Behaviour b = c as Behaviour;
            return b == null || b.isActiveAndEnabled;
        }

        // The first object from go upwards with an active handler of T (like ExecuteEvents.GetEventHandler).
        static GameObject HandlerOf<T>(GameObject go) where T : class, IEventSystemHandler
        {
            for (Transform t = go != null ? go.transform : null; t != null; t = t.parent)
            {
                foreach (Component c in t.GetComponents<Component>())
                {
                    if (c is T && ShouldSend(c))
                    {
                        return t.gameObject;
                    }
                }
            }
            return null;
        }

        // Calls the handler on every active component of target; a handler's exception is logged, as in Unity.
        static void Execute<T>(GameObject target, PointerEventData data, Action<T, PointerEventData> call) where T : class, IEventSystemHandler
        {
            foreach (Component c in target.GetComponents<Component>())
            {
                if (c is T h && ShouldSend(c))
                {
                    try
                    {
                        call(h, data);
                    }
                    catch (Exception e)
                    {
                        Debug.LogException(e);
                    }
                }
            }
        }

        static GameObject ExecuteHierarchy<T>(GameObject go, PointerEventData data, Action<T, PointerEventData> call) where T : class, IEventSystemHandler
        {
            GameObject target = HandlerOf<T>(go);
            if (target != null)
            {
                Execute(target, data, call);
            }
            return target;
        }
    }
}
