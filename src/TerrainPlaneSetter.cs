/*
 * Converts between world positions and heightmap sample coordinates of a terrain, and decides
 * whether a sample may be written under a mode that allows any height, only raising, or only
 * lowering. CheckTerrainHeightValue chains these steps: it maps a world point to a sample, checks
 * the bounds and the mode, then writes the offset height into a heights array the caller supplies.
 * Heights here are normalized, meaning world height divided by heightmapScale.y.
 */
using UnityEngine;
using ExtensityMethodLibrary;
public class TerrainPlaneSetter : MonoBehaviour
{
	public Terrain targetTerrain;

	/// <summary>
	/// 終止動作指令
	/// </summary>
	public bool cancelFlag;
	public float currentProcess;

	public TerrainSetterMode setterMode = TerrainSetterMode.TargetHeight;

	/// <summary>
	/// The world size of one heightmap step on each axis; y converts a normalized height of 1 to
	/// world units.
	/// </summary>
	public Vector3 targetUnit
	{
		get
		{
			return targetTerrain.terrainData.heightmapScale;
		}
	}
	public float detectHighOffset = 1000;
	public float availablePointHighAdjustOffset = 0;
	public int processMinCount = 50000000;
	public bool showDebug = true;

	public TerrainColliderDetectFace detectFace;
	public enum TerrainSetterMode
	{
		TargetHeight, OnlyIncreaseHeight, OnlyDecreaseHeigh
	}
	public void Reset()
	{
		targetTerrain = Terrain.activeTerrain;
	}
	//代入targetTerrain heights的值 位置會是worldPosition的xz
	//若高度適合(依據TerrainSetterMode條件設定) 則會更新到heights內
	public float[,] CheckTerrainHeightValue(float[,] heights, ref Vector3 worldPosition, float applyHighOffset, TerrainSetterMode mode = TerrainSetterMode.TargetHeight)
	{
		Vector3 pos = WorldToTerrainPostion(worldPosition);
		if (IsAvailableIndex(pos.x, targetTerrain.terrainData.heightmapResolution) && IsAvailableIndex(pos.z, targetTerrain.terrainData.heightmapResolution) && IsAvailableHeight(pos + Vector3.up * WorldHeightToTerrainHeight(applyHighOffset), mode))
		{
			// The row is z and the column is x. For example, world (10, 5, 20) with scale (2, 100,
			// 2) and the terrain at the origin writes heights[10, 5] = 0.05 plus offset / 100.
			heights[(int)pos.z, (int)pos.x] = pos.y + WorldHeightToTerrainHeight(applyHighOffset);
		}
		return heights;
	}

	public bool IsAvailableHeight(Vector3 terrainPosition, TerrainSetterMode mode = TerrainSetterMode.TargetHeight)
	{
		bool result = false;
		// TargetHeight accepts every height without reading the terrain.
		if (result == false && mode == TerrainSetterMode.TargetHeight)
		{
			result = true;
			return result;
		}

		// Compares against the terrain's current data, not against the heights array being filled.
		float currentHeight = GetTerrainHeight((int)terrainPosition.x, (int)terrainPosition.z);

		if (result == false && mode == TerrainSetterMode.OnlyIncreaseHeight && currentHeight < terrainPosition.y)
		{
			result = true;
		}

		if (result == false && mode == TerrainSetterMode.OnlyDecreaseHeigh && currentHeight > terrainPosition.y)
		{
			result = true;
		}
		return result;

	}


	/// <summary>
	/// Accepts 0 up to resolution minus 1; callers pass values already rounded by
	/// WorldToTerrainPostion.
	/// </summary>
	public static bool IsAvailableIndex(float value, int heightmapReSolution)
	{
		if (value >= 0 && value < heightmapReSolution)
		{
			return true;
		}
		return false;
	}

	public Vector3 WorldToTerrainPostion(Vector3 worldPosition)
	{
		Vector3 result = targetTerrain.transform.InverseTransformPoint(worldPosition);

		// x and z are rounded to the nearest sample, while y stays continuous as a normalized
		// height.
		result = new Vector3(Mathf.RoundToInt(result.x / targetUnit.x), result.y / targetUnit.y, Mathf.RoundToInt(result.z / targetUnit.z));

		return result;
	}

	public Vector3 TerrainToWorldPosition(int x, int y)
	{
		// The second argument is the grid row, which becomes the z axis; the height is read from
		// the terrain.
		Vector3 terrainPos = new Vector3(x, GetTerrainHeight(x, y), y);
		return TerrainToWorldPosition(terrainPos);
	}

	public float WorldHeightToTerrainHeight(float worldHeight)
	{
		return worldHeight / targetUnit.y;
	}
	public float TerrainHeightToWorldHeight(float terrainHeight)
	{
		return terrainHeight * targetUnit.y;
	}

	float GetTerrainHeight(int x, int y)
	{
		return GetTerrainHeight(targetTerrain.terrainData, x, y);
	}

	public static float GetTerrainHeight(TerrainData terrainData, int x, int y)
	{
		return terrainData.GetHeights(x, y, 1, 1)[0, 0];
	}

	public Vector3 TerrainToWorldPosition(Vector3 terrainPosition)
	{
		Vector3 localPosition = new Vector3(terrainPosition.x * targetUnit.x, terrainPosition.y * targetUnit.y, terrainPosition.z * targetUnit.z);

		return targetTerrain.transform.TransformPoint(localPosition);
	}

	[ContextMenu("SetTerrainPlane")]
	public void SetTerrainPlane()
	{
		if (targetTerrain == null)
		{
			Debug.LogError("Error terrain is null");
			return;
		}

	}


	public enum TerrainColliderDetectFace
	{
		UpFace, DownFace
	}
	/// <summary>
	/// UpFace keeps the larger of the two values and DownFace keeps the smaller.
	/// </summary>
	public float CheckFacePoint(float heightValue, float tempValue, TerrainColliderDetectFace faceValue)
	{
		if (faceValue == TerrainColliderDetectFace.UpFace)
		{
			heightValue = Mathf.Max(heightValue, tempValue);
		}
		else
		{
			heightValue = Mathf.Min(heightValue, tempValue);
		}
		return heightValue;
	}
	/// <summary>
	/// True when the hit collider's transform is this object, or one that HasChildNode reports
	/// under it.
	/// </summary>
	bool IsAvailableCollider(RaycastHit hit)
	{
		bool result = false;


		if (hit.collider.transform == this.transform)
		{
			result = true;
		}
		else if (this.transform.HasChildNode(hit.collider.transform))
		{
			result = true;
		}
		return result;
	}
}
