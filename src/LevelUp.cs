/*
 * Serializable car tuning values for one level. They cover top speed, wheel friction, rotation
 * torque and maximum rotation speed, motor torque ramp and peak, and boost timings and speeds.
 * They also cover reset time and the share of speed lost when hit, plus a level number, a scene
 * name and money that defaults to 100.
 */
using UnityEngine;

[System.Serializable]
public class LevelUp
{
    [Header("车子的最大速度:")]
    public float carSpeed;
    [Header("轮胎摩擦力:")]
    public float wheelFriction;
    [Header("旋转的扭矩力:")]
    public float rotatePower;
    [Header("旋转最大速度:")]
    public float rotateMaxSpeed;
    [Header("扭矩的增加速度:")]
    public float motoForceAddSpeed;
    [Header("最高扭矩:")]
    public float motoMaxForce;
    [Header("每次加能量的时间:")]
    public float addBoostSpeed;
    [Header("大加速时间:")]
    public float bigBoostTime;
    [Header("小加速时间:")]
    public float smallBoostTime;
    [Header("大加速度:")]
    public float bigBoostSpeed;
    [Header("小加速度:")]
    public float smallBoostSpeed;
    [Header("重置的时间:")]
    public float resetTime;
    [Header("被撞减速比例:")]
    public float subSpeedScale;
    public int level;
    public string sceneName = "";
    public int money = 100;
}
