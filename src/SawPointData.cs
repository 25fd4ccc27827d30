/*
 * One saw's saved local pose and scale, found by sawName, with an optional dedicated point for the
 * saw to follow.
 */
using System;
using UnityEngine;

[Serializable]
public class SawPointData
{
    public bool useTargetPoint;

    public Transform targetPoint;

    public string sawName = "Unknow";

    public Vector3 localPosition = Vector3.zero;

    public Vector3 localAngle = Vector3.zero;

    public Vector3 localScale = Vector3.one;
}
