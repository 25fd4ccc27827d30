/*
 * Holds one scene theme's road prefabs, skin, background sprites and coin settings, and spawns
 * roads for BgCtrl from the "RoadPool" pool. CreateRoad picks a prefab and places each road end to
 * end at totalRoadCount times roadUnitLength along world x. It then sets the road's last path
 * vertex, applies roadSkin and registers the road with bgctrl before raising the count.
 */
using PathologicalGames;
using System;
using UnityEngine;

public class SceneData : MonoBehaviour
{
	public string roadName = "road3";

	public GameObject groundEffect;

	public Sprite[] bgSprites;

	public Road[] normalRoads;

	public GameObject[] specialRoads;

	public Sprite[] topView;

	public Ferr2DT_TerrainMaterial roadSkin;

	public Sprite image;

	public Sprite paiimage;

	public GameObject coinPrefab;

	public int coinCount = 5;

	public int coinSingleMulti = 2;

	public Vector3 coinOffset = new Vector3(1f, 1f, 0.25f);

	private void Start()
	{
	}

	public void LoadRoad()
	{
		for (int i = 0; i < normalRoads.Length; i++)
		{
		}
	}

	public Road CreatFlatRoad(BgCtrl bgctrl, float length)
	{
		return CreateRoad(bgctrl, false, true, length);
	}

	public Road CreatNormalRoad(BgCtrl bgctrl, bool special)
	{
		return CreateRoad(bgctrl, special, false, 100f);
	}

	private Road CreateRoad(BgCtrl bgctrl, bool special, bool flat, float flatLength = 100f)
	{
		Transform roadPrefab = GetRoadPrefab(special, flat);
		Transform roadTransform = PoolManager.Pools["RoadPool"].Spawn(roadPrefab);
		Road road = roadTransform.gameObject.GetComponent<Road>();
		roadTransform.name = bgctrl.totalRoadCount.ToString() + "--" + roadPrefab.name;
		if (flat)
		{
			roadTransform.name += "_Flat";
		}
		else if (special)
		{
			roadTransform.name += "_Special";
		}
		roadTransform.parent = BgCtrl.roadsParent;
		// Example: the fourth road (count 3) with roadUnitLength 50 starts at x = 150.
		Vector3 roadPosition = (float)bgctrl.totalRoadCount * bgctrl.roadUnitLength * Vector3.right;
		roadTransform.position = roadPosition;
		if (flat)
		{
			// Only the last vertex of a flat road is moved, to (flatLength, 0).
			road.path.pathVerts[road.path.pathVerts.Count - 1] = new Vector2(flatLength, 0f);
		}
		else
		{
			// A pooled instance that was a flat road before gets its prefab's last vert back.
			road.path.pathVerts[road.path.pathVerts.Count - 1] = roadPrefab.GetComponent<Road>().path.pathVerts[road.path.pathVerts.Count - 1];
		}
		road.terrain.SetMaterial(roadSkin);
		bgctrl.road.Add(road);
		bgctrl.totalRoadCount++;
		return road;
	}

	/// <summary>
	/// Special wins when both flags are set. Flat on its own always uses the first normal prefab;
	/// otherwise a random normal prefab is picked.
	/// </summary>
	public Transform GetRoadPrefab(bool special, bool flat)
	{
		Transform roadPrefab = null;
		if (flat)
		{
			roadPrefab = normalRoads[0].transform;
		}
		if (special)
		{
			GameObject specialPrefab = specialRoads[UnityEngine.Random.Range(0, specialRoads.Length)];
			roadPrefab = specialPrefab.transform;
		}
		if (roadPrefab == null)
		{
			Road normalPrefab = normalRoads[UnityEngine.Random.Range(0, normalRoads.Length)];
			roadPrefab = normalPrefab.transform;
		}
		return roadPrefab;
	}

	public void CreatSpecialRoad(BgCtrl bgctrl)
	{
	}
}
