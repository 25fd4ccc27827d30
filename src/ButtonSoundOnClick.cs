/*
 * Adds a non-looping AudioSource holding the click clip when the object starts and registers it
 * with SoundSetting; pointer-down events arrive at an empty handler.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ButtonSoundOnClick : MonoBehaviour, IPointerDownHandler
{
    public AudioClip click;
    AudioSource source;
    // Use this for initialization
    void Start()
    {
        source = gameObject.AddComponent<AudioSource>();
        source.clip = click;
        source.loop = false;
        SoundSetting.AdditionSoundAudio(source, false);
    }


    public void OnPointerDown(PointerEventData eventData)
    {
    }
}
