using UnityEngine;

/// <summary>
/// 批量重命名某一物体<br/>
/// 名称内包含string "*"时候，会替换整个名称
/// </summary>
public class MultipleRename : MonoBehaviour
{
	/// <summary>
	/// 你想要改的物体名称
	/// </summary>
	public string targetName;
	/// <summary>
	/// 如果为true，则在之前的名称后增加目标名称，否则设置为目标名称
	/// </summary>
	public bool addTailMark;
	/// <summary>
	/// The old name: Set the old name you need rename, you can use "*" char for replace all name <br/>
	/// 旧名称: 设置你需要重新命名的旧名称, 你可以使用 "*" 符号来替换整个名称
	/// </summary>
	public string oldName = "*";

	[ContextMenu("RenameGameObject")]
	public void RenameGameObject() {
		if (addTailMark)
		{
			// The EndsWith check keeps repeated calls from stacking the suffix.
			if (!gameObject.name.EndsWith(targetName))
			{
				gameObject.name = gameObject.name + targetName;
			}
		}
		else
		{
			// Any "*" in oldName replaces the whole name instead of matching text.
			if (oldName.Contains("*"))
			{
				gameObject.name = targetName;
			}
			else
			{
				gameObject.name = gameObject.name.Replace(oldName, targetName);
			}
		}
    }
	/// <summary>
	/// 用关于这个物体的Mesh的名称命名，可用于区分物体
	/// </summary>
	[ContextMenu("RenameWithMeshName")]
	public void RenameWithMeshName() {
		MeshFilter meshFilter = GetComponent<MeshFilter>();
		if (meshFilter != null) { 
			Mesh targetMesh = meshFilter.sharedMesh;
			// In play mode reading mesh gives an instance, whose name can differ from the shared
			// one.
			if (Application.isPlaying) { 
				targetMesh = meshFilter.mesh;
			}
			if (targetMesh != null) { 
				gameObject.name = targetMesh.name;
			}
		}
	}

	/// <summary>
	/// 去除重复字符: 与重复名称判定搭配使用
	/// <br/>Remodve duplication trail: It shuld Be used with CheckerWhetherTheObjectsAreDuplicated and CheckerGameObjectTriggerEvent
	/// </summary>
	[ContextMenu("RenameWithTrimDuplicationTrail")]
	public void RenameWithTrimDuplicationTrail()
	{
		string newName = gameObject.name;

		//获取统计中最后一次出现"("的位置  index1
		//获取统计中最后一次出现")"的位置  index2
		//截取index1字符串 index [0,index1)

		//检查index 1 - index2是否是数字
		//如果是数字那么名称更改为以上截取的字符串

		int index2 = newName.LastIndexOf(")");
		int index1 = -1;
		if(index2 != -1) {
			// The "(" is searched only before the last ")", so "Cube (3)" splits at the pair.
			index1 = newName.Substring(0, index2).LastIndexOf("(");
		}

		if(index2 != -1 && index1 != -1)
		{
			// Only an integer between the brackets is dropped: "Cube (3)" becomes "Cube", while
			// "Cube (a)" stays.
			if (CheckDuplicationIntegerNumber(newName.Substring(index1 + 1, index2 - index1 - 1))) {
                newName = newName.Substring(0, index1);
            }
		}
		else if(index2 != -1 && CheckDuplicationIntegerNumber(newName.Substring(index2 + 1)))
		{
			newName = newName.Substring(0, index2);
		}

		// TrimEnd removes the space left before the dropped bracket.
		gameObject.name = newName.TrimEnd();
	}

	/// <summary>
	/// Check the string is an integer : 验证字符串是否是整数
	/// </summary>
	/// <param name="str">transform new name</param>
	/// <returns></returns>
	private static bool CheckDuplicationIntegerNumber(string str)
	{
		int number = 0;
		return int.TryParse(str, out number);
		
    }
}
