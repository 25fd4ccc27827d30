/*
 * Renders the surroundings of renderCamera into a cubemap and assigns it to material texture
 * properties, from the context menu or every few frames. targetMaterials and targetProprotyNames
 * are parallel arrays matched by index, and one cubemap is reused across renders.
 */
using UnityEngine;


public class RenderSkyboxCubemap : MonoBehaviour
{

    public bool useRealtimeReflection = false;
    public int frameCountInterval = 30;

    public int textureSize = 128;
    public bool alwayCreatNew = true;
    public TextureFormat targetFormat = TextureFormat.RGB24;

    public Camera renderCamera;

    public Cubemap cubemap;

    public Material[] targetMaterials;

    public string[] targetProprotyNames;

    public string saveTexturesPath = "";
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (useRealtimeReflection)
        {
            // An interval of zero or less renders every frame; 30 renders on frames 0, 30, 60 and
            // so on.
            if (frameCountInterval <= 0 || Time.frameCount % frameCountInterval == 0)
            {
                RenderCubemap();
            }
        }
    }


    [ContextMenu("RenderCubemap")]
    Cubemap RenderCubemap()
    {
        if (cubemap != null)
        {
            if (cubemap.format != targetFormat)
            {
                // On a format mismatch the cubemap is rebuilt only when alwayCreatNew is set;
                // otherwise the existing one is reused in its old format.
                if (alwayCreatNew)
                {
                    cubemap = null;
                }
            }
        }
        if (cubemap == null)
        {
            cubemap = new Cubemap(textureSize, targetFormat, false);
        }
        renderCamera.RenderToCubemap(cubemap);
        for (int i = 0; i < targetMaterials.Length; i++)
        {
            if (targetMaterials[i] != null)
            {
                targetMaterials[i].SetTexture(targetProprotyNames[i], cubemap);
            }
        }

        return cubemap;
    }
}
