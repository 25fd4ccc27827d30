/*
 * Spins a skybox material's _Rotation at speed degrees per second and puts back the value it found
 * when the material is swapped or the component is destroyed. With detectRenderSettingSkybox it
 * follows RenderSettings.skybox. oldValue below zero marks that no original rotation has been
 * captured for the current material.
 */
using UnityEngine;

public class SkyBoxRotationControl : MonoBehaviour
{
    public bool detectRenderSettingSkybox;
    public Material skybox;
    public float speed = 0.5f;

    public float currentValue;

    public float oldValue = -1;

    void Update()
    {
        if (detectRenderSettingSkybox)
        {
            ChangeSkyBox(RenderSettings.skybox);
        }
        UpdateSkypboxRotation();
    }

    public void UpdateSkypboxRotation()
    {
        if (skybox != null)
        {

            if (oldValue < 0)
            {
                oldValue = skybox.GetFloat("_Rotation");
                currentValue = oldValue;
            }
            currentValue += speed * Time.deltaTime;
            // Wraps into [0, 360): 359.8 + 0.5 gives 0.3.
            currentValue = Mathf.Repeat(currentValue, 360);
            skybox.SetFloat("_Rotation", currentValue);
        }
    }

    public void OnDestroy()
    {

        if (skybox && oldValue >= 0)
        {
            // The material asset is shared, so without this restore the rotation would stay
            // changed after play ends; a rotation never captured was never changed.
            skybox.SetFloat("_Rotation", oldValue);
        }

    }

    public void ChangeSkyBox(Material targetSkyBox)
    {
        if (targetSkyBox != skybox)
        {
            if (skybox != null && oldValue >= 0)
                skybox.SetFloat("_Rotation", oldValue);
            // Resetting the marker makes the next update capture the new material's own rotation.
            oldValue = -1;
            skybox = targetSkyBox;
        }
    }
}
