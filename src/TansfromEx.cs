/*
 * Extension methods that set only the x or y of a Transform's world or local position by copying
 * the Vector3 out, changing one axis and assigning it back.
 */
using UnityEngine;

public static class TansfromEx
{
    public static void SetPX(this Transform t, float x)
    {
        Vector3 p = t.position;
        p.x = x;
        t.position = p;
    }

    public static void SetLPX(this Transform t, float x)
    {
        Vector3 p = t.localPosition;
        p.x = x;
        t.localPosition = p;
    }

    public static void SetLPY(this Transform t, float y)
    {
        Vector3 p = t.localPosition;
        p.y = y;
        t.localPosition = p;
    }
}
