using UnityEngine;
using UnityEngine.Purchasing;
using DG.Tweening;
#if UNITY_5_3_OR_NEWER
using UnityEngine.SceneManagement;
#endif
public class TerrainTexture : MonoBehaviour
{
    public int terrainTextureIndex;
    public Texture2D alphaMapTexture;
    public ChanelMask targetMask;
    public Terrain terrain;

    ///<summary>
    ///調整用
    ///</summary>
    public float addjustOffset;
    public bool forceCheck;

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
