using UnityEngine;
using UnityEngine.Purchasing;
using DG.Tweening;
#if UNITY_5_3_OR_NEWER
using UnityEngine.SceneManagement;
#endif
public class TerrainHeightMap : MonoBehaviour
{
    public Texture2D heightMapTexture;
    public ChanelMask targetMask;
    public Terrain terrain;

    ///<summary>
    ///調整用（因將數值記錄在貼圖的A通道中
    ///A的數值與Terrain高度產生的差距為0.004
    ///所以將heightMapTexture的ACTIVE色彩值加上這數值回復Terrain高度為標準值)
    ///</summary>
    public float addjustOffset;

    public enum ChanelMask
    {
        R,
        G,
        B,
        A,
    }

    public void Reset()
    {
        terrain = this.GetComponent<Terrain>();
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }
}
