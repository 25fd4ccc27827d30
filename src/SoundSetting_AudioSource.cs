/*
 * Registers a set of AudioSources with SoundSetting's static lists at Start, either as music or as
 * sounds that may also mute during a time freeze. Reset collects every AudioSource on this object
 * and below, including inactive ones; duplicates are ignored when registered.
 */
using System.Collections.Generic;
using UnityEngine;
using DarkTonic.MasterAudio;

public class SoundSetting_AudioSource : MonoBehaviour {

    public bool muteInTimeFreeze = true;
	public List<AudioSource> items = new List<AudioSource>();

	public bool isMusicList = false;

	[Header("Special Detech Self Child Item")]
	public bool autoDetectSelfChild;
	[SerializeField]
	List<Transform> childTransforms = new List<Transform>();


	private void Reset()
	{
			AudioSource[] allSource = gameObject.GetComponentsInChildren<AudioSource>(true);  
			items.AddRange(allSource);
	}

	void Start () {
		AddToTargetList(items);
	}

	void Update()
	{
		DetectSelfChildAudioSource();
	}

	public void DetectSelfChildAudioSource()
	{
		// Scans only while the child count differs from the number of children seen. A new direct
		// child is recorded, and an AudioSource on that child itself is registered; seen children
		// are never removed.
		if (autoDetectSelfChild && childTransforms.Count!=transform.childCount)
		{
			for (int i = 0; i < transform.childCount; i++)
			{
				Transform child = transform.GetChild(i);
				if (!childTransforms.Contains(child))
				{
					childTransforms.Add(child);
					AudioSource audio = child.GetComponent<AudioSource>();
					if (audio!=null)
					{
						AddToTargetList(audio);
					}
				}
			}
		}
	}

	void AddToTargetList(AudioSource audio)
	{
		if (isMusicList)
		{
			SoundSetting.AdditionMusicAudio(audio);
		}
		else
		{
            SoundSetting.AdditionSoundAudio(audio, muteInTimeFreeze);
		}
	}

	void AddToTargetList(List<AudioSource> audios)
	{
		if (isMusicList)
		{
			SoundSetting.AdditionMusicAudio(audios);
		}
		else
		{
            SoundSetting.AdditionSoundAudio(audios, muteInTimeFreeze);
		}
	}
}
