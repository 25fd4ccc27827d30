/*
 * Flashes a set of sprites by setting their alpha and fading it back out. ShowBlood sets the alpha
 * to the alpha field, and Update lowers it by subspeed per second until it reaches zero or below.
 */
using System.Collections.Generic;
using UnityEngine;

public class BloodShowOut : MonoBehaviour
{
    private SpriteRenderer blood;
    [ReadOnly]
    [SerializeField]
    private Color nowColor = Color.white;
    public float alpha = 0.6f;
    public float subspeed = 1f;
    public List<SpriteRenderer> additionBloodSprites = new List<SpriteRenderer>();
    void Start()
    {
        blood = gameObject.GetComponent<SpriteRenderer>();
        nowColor = new Color(1, 1, 1, 0);
        // The object's own renderer joins the list once, so every colour change tints it too.
        if (additionBloodSprites.Contains(blood)==false)
        {
            additionBloodSprites.Add(blood);
        }

        FreshBloodColor(nowColor);
    }

    // Update is called once per frame
    void Update()
    {
        // With alpha 0.6 and subspeed 1 the flash lasts 0.6 s; the last step can leave alpha just
        // below zero, which ends the fade.
        if (nowColor.a > 0)
        {
            FreshBloodColor(nowColor.a - subspeed * Time.deltaTime);
        }
    }

    public void ShowBlood()
    {
        FreshBloodColor(alpha);
    }

    public void FreshBloodColor(float targetAlphaValue)
    {
            nowColor.a = targetAlphaValue;
            FreshBloodColor(nowColor);

    }

    public void FreshBloodColor(Color color)
    {
        for (int i = 0; i < additionBloodSprites.Count; i++)
        {
            // Destroyed renderers compare equal to null in Unity and are removed; stepping i back
            // keeps the next entry from being skipped.
            if (additionBloodSprites[i] != null)
            {
                additionBloodSprites[i].color = color;
            }
            else
            {
                additionBloodSprites.RemoveAt(i);
                i--;
            }
        }
    }
}
