using UnityEngine;

/// <summary>
/// Combine your Mesh to save DarwCall<br/>
/// 合并你的Mesh以减少渲染批量<br/>
/// </summary>
public class BatchScene : MonoBehaviour
{
	/// <summary>
	/// true:Add this to gameobject that have a lot of mesh at one scene( as a manager component ) <br/>
	/// If this value is true, the function of gameobject will be active in awake function when this gameobject is active in hierarchy  <br/>	
	/// true:将这个在一个拥有大量mesh的场景下，将这个脚本作为一个管理组件<br/>
	/// 若此值为true，此脚本执行将会在awake中，gameobject在场景中处于active状态的时候激活<br/>
	/// </summary>
	public bool batchInAwake;
	/// <summary>
	/// The dalyTime to run function 
	/// </summary>
    public float delayTime = -1;
    /// <summary>
    /// Batching in Awake happens before any Start runs on objects that read these meshes.
    /// </summary>
    private void Awake() {
		if (batchInAwake) {
			BatchSceneMeshFilter(delayTime);
		}

	}
    

    // Start is called before the first frame update
    void Start()
    {
		if (!batchInAwake) {
			BatchSceneMeshFilter(delayTime);
		}
	}


    
	/// <summary>
	///  set a deal time to batch meshFilter in scene , you should close batchInAwake at Inspector window
	///  before that,
	/// <br />
	/// let your make sure there are some meshFilters in your scene, maybe you can add the component below the gameobject's component at inspector,
	/// then, you only need to enter scene, you don`t need to clear the batched gameobject manually , and not care if it`s undo or not .
	/// 设置一个处理延迟函数，在此之前somethingsToDo
	/// <br />
	/// 请确保场景中存在一些meshFilter的gameobject，也许你可以将一些组件放到inspector窗口的最底部， 
	/// 这样，你只需要进入场景，你不需要手动清除批处理的gameobject, 也不需要担心undo操作
	/// </summary>
	/// <param name="delayTime"></param>
	public void BatchSceneMeshFilter(float delayTime) {
        // When delayed, Invoke calls the parameterless overload by name, so that method must keep
        // this name.
        if (delayTime > 0)
        {
			Invoke("BatchSceneMeshFilter", delayTime);
			return;
		}
		BatchSceneMeshFilter();
	}



	/// <summary>
	/// Statically batch the meshes under this gameobject right away <br />
	/// 立即对本物体下的Mesh进行静态合批
	/// </summary>
	public void BatchSceneMeshFilter()
    {
       // Combines the static-batchable meshes under this object; they cannot move afterwards.
       StaticBatchingUtility.Combine(gameObject);
    }
}
