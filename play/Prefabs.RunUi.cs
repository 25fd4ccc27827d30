using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The run's prefab pieces: the scenes' background sprites, the tutorial road, the car's wheels and sounds.
/// </summary>
public static partial class Prefabs
{
    /// <summary>The scene's background art, one sprite per background layer id (bg1, bg2).</summary>
    static Sprite[] BgSprites(string scene)
    {
        return new[] { Resources.Load<Sprite>(scene + "_bg1"), Resources.Load<Sprite>(scene + "_bg2") };
    }

    /// <summary>
    /// The special road laid for the balance and flip tutorials: a long kicker up to 8 units and a slope falling away
    /// from it, so the car flies higher than the balance tutorial's 1 m and, clear of the kicker, the flip
    /// tutorial's 4 m.
    /// </summary>
    static Road NewTutorialRoad(string name)
    {
        Road road = NewRoad(name);
        road.path.pathVerts = new List<Vector2> { new Vector2(0, 0), new Vector2(22, 0), new Vector2(50, 8), new Vector2(70, 3), new Vector2(80, 0), new Vector2(100, 0) };
        road.terrain.RecreateCollider();
        road.roadSegmentState.Clear();
        road.roadSegmentState.Add(new Road.RoadSegmentState(0f, 22f, Road.RoadSegmentSlopeType.Flat));
        road.roadSegmentState.Add(new Road.RoadSegmentState(22f, 50f, Road.RoadSegmentSlopeType.SmoothSlope));
        road.roadSegmentState.Add(new Road.RoadSegmentState(50f, 80f, Road.RoadSegmentSlopeType.abruptSlopeDown));
        road.roadSegmentState.Add(new Road.RoadSegmentState(80f, 100f, Road.RoadSegmentSlopeType.Flat));
        road.CaculateCoinSegmentState();
        return road;
    }

    /// <summary>The car's engine and boost sounds, registered with the sound setting so that they follow its mute.</summary>
    static void NewCarSounds(Car car)
    {
        car.moto = New<AudioSource>("moto", car.transform);
        car.boostSound = New<AudioSource>("boostSound", car.transform);
        SoundSetting_AudioSource sounds = car.gameObject.AddComponent<SoundSetting_AudioSource>();
        sounds.items.Add(car.moto);
        sounds.items.Add(car.boostSound);
    }

    /// <summary>
    /// The car's wheels: under each end a round body held by a wheel joint whose motor drives it (the car's Wheel
    /// reads the joint), a hub turning with it, and the track drawn over both hubs, scrolling with the back wheel.
    /// </summary>
    static void NewCarWheels(Car car)
    {
        var hubs = new List<Transform>();
        Rigidbody2D back = null;
        foreach (float x in new[] { -1f, 1f })
        {
            Wheel wheel = New<Wheel>(x < 0 ? "WheelBack" : "WheelFront", car.transform);
            wheel.gameObject.layer = CarLayer;
            wheel.transform.localPosition = new Vector3(x, -0.6f, 0f);
            wheel.gameObject.AddComponent<CircleCollider2D>().radius = 0.4f;
            Rigidbody2D body = wheel.gameObject.AddComponent<Rigidbody2D>();
            body.mass = 0.1f;
            back = back ?? body;
            WheelJoint2D joint = wheel.wheelJoint = car.gameObject.AddComponent<WheelJoint2D>();
            joint.connectedBody = body;
            joint.anchor = new Vector2(x, -0.6f);
            joint.useMotor = true;
            WheelRotateFollow hub = New<WheelRotateFollow>("Hub", car.transform);
            hub.transform.localPosition = wheel.transform.localPosition;
            hub.target = wheel.transform;
            hubs.Add(hub.transform);
        }
        Track track = New<Track>("Track", car.transform);
        track.gameObject.AddComponent<SpriteRenderer>();
        track.line = track.gameObject.AddComponent<RageSpline>();
        track.points = hubs.ToArray();
        track.wheelRigibody = back;
    }
}
