using UnityEngine;

/// <summary>
/// 这是Reset后将初始位置记录到targetPosition的脚本，方便恢复默认
/// </summary>
public class AnchorLocalPosition : MonoBehaviour
{
	/// <summary>
	/// 你锚点想要变化的倍率 默认1 <br/>
	/// let say, 你可新建一个空物体，然后把想改变锚点的物体设置为空物体的子物体，最后把这个脚本脚本挂在被设置为子物体的物体上
	/// 
	/// </summary>
	public Vector3 anchorValue = Vector3.one;

	/// <summary>
	/// 这是你将要移动到的目标位置
	/// </summary>
    public Vector3 targetPosition;
	/// <summary>
	/// 此处使用Reset（）,方便了unity给这个词段的功能：设置成默认状态，满足我们这个脚本的需求<br/>
	/// Reset is called when the user hits the Reset button in the Inspector's context menu or when adding the component the first time. This function is only called in editor mode. Reset is most commonly used to give good default values in the Inspector.
	/// </summary>
    private void Reset()
    {
        // Records the position at add time so it can be restored later.
        targetPosition = transform.localPosition;
    }

	/// <summary>
	/// 将本物体的本地坐标按anchorValue缩放后作为目标位置并移动过去，子物体保持世界坐标不变<br/>
	/// Scales the local position by anchorValue and moves there, keeping the children's world positions
	/// </summary>
	[ContextMenu("SetToAnchorPositionWithoutChangeChildren")]
	public void SetToAnchorPositionWithoutChangeChildren() {
		// Starts from the current local position, so repeated calls multiply it again each time.
		targetPosition = transform.localPosition;
		targetPosition.x *= anchorValue.x;

		targetPosition.y *= anchorValue.y;
		targetPosition.z *= anchorValue.z;

		SetToTargetPositionWithoutChangeChildren();
	}
	/// <summary>
	/// 将本物体移动到目标位置，子物体反向移动同样的距离以保持世界坐标不变<br/>
	/// Moves this object to the target position while the children keep their world positions
	/// </summary>
	[ContextMenu("SetToTargetPositionWithoutChangeChildren")]
	public void SetToTargetPositionWithoutChangeChildren() {
		// Children are moved by the world delta, so under a rotated or scaled parent they still
		// keep their world positions.
		Vector3 oldPosition = transform.position;

		transform.localPosition = targetPosition;

		Vector3 movePos = transform.position - oldPosition;

		for(int childNodeIndex = 0;childNodeIndex < transform.childCount; childNodeIndex ++) {
			// Only direct children are shifted; deeper ones follow their own parent.
			transform.GetChild(childNodeIndex).position -= movePos; 
			
		}
	}

}
