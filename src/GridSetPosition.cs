using UnityEngine;


/// <summary>
/// Runs in edit mode but only lays out there when executeInEditModeFlag is set.
/// </summary>
[ExecuteInEditMode]
/// <summary>
/// Grid up your valid objects   排列你选择件物体 <br/>
/// <br/> use this to sort your game objects in a grid shape.
/// </summary>
public class GridSetPosition : MonoBehaviour
{
	/// <summary>
	/// 需要排列子物体的根物体
	/// </summary>
	public Transform targetRoot;
	/// <summary>
	/// 起点
	/// </summary>
	public Vector3 startPosition = Vector3.zero;
	/// <summary>
	///  偏移量 默认10，0，10
	/// </summary>
	public Vector3 offset = new Vector3(10,0,10);
	/// <summary>
	/// 生成的列数
	/// </summary>
	public int columnCount = 5;
	/// <summary>
	/// 每层的行数
	/// </summary>
	public int rowCount = 5;

    /// <summary>
    /// 对在编辑器模式下调用的方法的开关
    /// </summary>
	public bool executeInEditModeFlag;
	/// <summary>
	/// The Active count of gameobject. <br/>
	/// 需要排序的活动对象的总数[3D]
	/// </summary>
	public int activeCount;

	/// <summary>
	/// 默认以本物体作为根物体
	/// </summary>
	void Reset() {
		targetRoot = this.transform;
	}

	
	void Start () {
		
	}

	void Update () {
        if(executeInEditModeFlag || Application.isPlaying){
			if (CheckNeedSortPosition()) {
				SortPosition();
			}
		}
    
	}

	/// <summary>
	/// Check if sort position. ( not change yet ) <br/>
	/// 检查是否需要开始排序（未排序）
	/// </summary>
	/// <returns></returns>
	public bool CheckNeedSortPosition()
	{
		if (targetRoot == null)
		{
			return false;
		}

		// Re-sorts when a layout field or the number of active children changes; moving a child by
		// hand does not trigger it.
		if (startPosition != oldStartPosition || offset != oldOffset || columnCount != oldcolumnCount || rowCount != oldRowCount || activeCount != GetActiveCount(targetRoot))
		{
			return true;
		}

		return false;
	}
	/// <summary>
	/// Sort position 排序
	/// </summary>
	[ContextMenu("SortPosition")]
	public void SortPosition()
	{

		oldStartPosition = startPosition;
		oldOffset = offset;

		Vector3 newPoit = Vector3.zero;

		activeCount = GetActiveCount(targetRoot);

		oldcolumnCount = columnCount;
		oldRowCount = rowCount;

		int sortCount = 0;
		for (int index = 0; index < targetRoot.childCount; index++)
		{
			if (targetRoot.GetChild(index).gameObject.activeSelf)
			{
				// Index n goes to x = n%columns, z = (n%layer)/columns, y = n/layer with layer =
				// rows*columns; with 5x5, n=27 gives x=2, z=0, y=1. Zero columns or rows divide by
				// zero.
				newPoit = new Vector3(offset.x * (sortCount % columnCount), offset.y * (sortCount / (rowCount * columnCount)) , offset.z * ((sortCount % (rowCount * columnCount)) / columnCount)) + startPosition;
				// Keeps each child's own local height instead of the layer height.
				if (ignoreHeight)
				{
					newPoit.y = targetRoot.GetChild(index).localPosition.y;
				}
				targetRoot.GetChild(index).localPosition = newPoit;
				sortCount++;
			}
		}
	}

	/// <summary>
	/// 获取根物体上拥有的子物体中处于Active状态的物体数目
	/// </summary>
	/// <param name="root"></param>
	/// <returns></returns>
	private int GetActiveCount(Transform root)
	{
		int result = 0;
		for (int index = 0; index < root.childCount; index++)
		{
			if (root.GetChild(index).gameObject.activeSelf)
			{
				result++;
			}
		}
		return result;
	}

	private Vector3 oldStartPosition = Vector3.zero;

	private Vector3 oldOffset;

	private int oldcolumnCount;

	private int oldRowCount = 5;

	public bool ignoreHeight = false;
}
