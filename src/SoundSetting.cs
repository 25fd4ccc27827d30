/*
 * Keeps the sound and music mute states stored in MasterAudio's PersistentAudioSettings in step
 * with UI toggles and with three static lists of extra AudioSources. Those lists hold plain
 * sounds, sounds that also mute while TimeManager reports a time freeze, and music. Every instance
 * joins a static list so ForceAllFreshState can redraw all toggles after a change. Registering
 * sound sources creates one persistent SoundsTimeFreezeChecker instance; its Update, like every
 * instance's, re-applies freeze muting when the freeze state changes and re-applies the saved mute
 * flags after a scene change. The static play, stop and playlist helpers wrap MasterAudio and
 * ignore null or empty names.
 */
using System.Collections.Generic;
using UnityEngine;
using DarkTonic.MasterAudio;
using milaTor.Widget;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.Events;

public class SoundSetting : MonoBehaviour {

	public bool debugLog;

	public Toggle music;
	public Toggle sound;

	public bool addChangeEventListener = true;
	static List<SoundSetting> soundSettingList = new List<SoundSetting>();

	// Use this for initialization
	void Start () {

		// Added before Init so ForceAllFreshState reaches this instance; destroyed entries are
		// pruned there later.
		soundSettingList.Add(this);

		Init();
	}

	public void Init()
	{
		if(hasInit) return;//avoid it to init twice
		CheckTimeFreezeCheckerManager();

		hasInit = true;
		// Listeners are attached before FreshState, so when setting isOn changes a toggle, OnSound
		// or OnMusic fires and writes back the same muted value that was just read.
		if(sound!=null&&addChangeEventListener)
		sound.onValueChanged.AddListener(OnSound);

		if(music!=null&&addChangeEventListener)
		music.onValueChanged.AddListener(OnMusic);

		FreshState();
		FreshStaticList();
	}

	public void ForceAllFreshState()
	{
		// Stepping i back after RemoveAt keeps the element that shifted into slot i from being
		// skipped.
		for (int i = 0; i < soundSettingList.Count;i++)
		{
			if (soundSettingList[i]==null)
			{
				soundSettingList.RemoveAt(i);
				i--;
			}
			else
			{
				soundSettingList[i].FreshState();
			}
		}
	}

	void FreshState()
	{
		if (debugLog)
		Debug.LogError("" + gameObject.name + " -> FreshState " + Time.realtimeSinceStartup, gameObject);
		if (sound!=null)
		{
			sound.isOn = !MixerMuted;

			if (debugLog)
			Debug.LogError(gameObject.name + " -> sound toggle item (" + sound.gameObject.name
				+ ") -> set isOn " + !MixerMuted + " -> " + Time.realtimeSinceStartup, sound.gameObject);
		}

		if (music!=null)
		{
			music.isOn = !MusicMuted;

			if (debugLog)
			Debug.LogError(gameObject.name + " -> music toggle item (" + music.gameObject.name
				+ ") -> set isOn " + !MusicMuted + " -> " + Time.realtimeSinceStartup, music.gameObject);
		}
		
	}

	//Serialize Info For Display In Editor

	[Header("View Infos")]
	[SerializeField] 
	MasterAudio masterAudio;
	#region saveForView//_______Only Use To Display In Editor
	[SerializeField] List<AudioSource> viewAdditionSoundList = new List<AudioSource>();
	[SerializeField] List<AudioSource> viewAdditionSoundMuteInTimeFreezeList = new List<AudioSource>();
	[SerializeField] List<AudioSource> viewAdditionMusicList = new List<AudioSource>();
	#endregion
	[ContextMenu("FreshStaticList")]
	public void FreshStaticList()
	{
		// Reference assignments, so the inspector shows the live static lists rather than copies.
		viewAdditionSoundList = additionSoundList;
		viewAdditionSoundMuteInTimeFreezeList = additionSoundMuteInTimeFreezeList;
		viewAdditionMusicList = additionMusicList;
	}

	public static bool IsTimeFreeze { get { return TimeManager.IsTimeFreeze; } }
	static SoundSetting TimeFreezeChecker;

	public static void CheckTimeFreezeCheckerManager()
	{
		if (TimeFreezeChecker==null)
		{
			TimeFreezeChecker = new GameObject("SoundsTimeFreezeChecker").AddComponent<SoundSetting>();
			DontDestroyOnLoad(TimeFreezeChecker.gameObject);
		}
	}

	string nowScene = "";
	void Update()
	{
		// preNotMuteTimeFreeze is only updated while sound is unmuted, so while muted this check
		// can stay true every frame and the call then does nothing.
		if (preNotMuteTimeFreeze != IsTimeFreeze)
		{
            CheckTimeScaleAdditionMixerMuted();
		}

		CheckMasterAudion();

	}

	[ContextMenu("CheckMasterAudion")]
	void CheckMasterAudion()
	{
		// While a MasterAudio reference is held, only the scene name is tracked. Once it is lost,
		// the first frame in a new scene fetches MasterAudio.Instance and assigns both mute flags
		// to themselves, so their setters re-apply list muting and playlist pause or resume.
		if (masterAudio!=null)
		{
			nowScene = Application.loadedLevelName;
			return;
		}
		if (nowScene == Application.loadedLevelName)
		{
			return;
		}
		nowScene = Application.loadedLevelName;
		masterAudio = MasterAudio.Instance;
		MusicMuted = MusicMuted;
        MixerMuted = MixerMuted;
	}


	public void OnSound(bool ison)
	{

		if (debugLog)
		Debug.LogError(gameObject.name + " -> OnSound set isOn " + ison + " -> " + Time.realtimeSinceStartup);
		MixerMuted = !ison;


	}

	public void OnSoundToggle()
	{
		MixerMuted = !MixerMuted;
		ForceAllFreshState();
	}

	public void OnMusic(bool ison)
	{

		if (debugLog)
		Debug.LogError(gameObject.name + " -> OnMusic set isOn " + ison + " -> " + Time.realtimeSinceStartup);
		MusicMuted = !ison;
	}

	public void OnMusicToggle()
	{
		MusicMuted = !MusicMuted;
		ForceAllFreshState();
	}

	bool hasInit = false;
	#region Serial Control
	static List<AudioSource> additionSoundList = new List<AudioSource>();
	static List<AudioSource> additionSoundMuteInTimeFreezeList = new List<AudioSource>();
	static List<AudioSource> additionMusicList = new List<AudioSource>();

	static bool preNotMuteTimeFreeze = false;
	public static void CheckTimeScaleAdditionMixerMuted()
	{
		// Skipped while sound is muted, because the MixerMuted setter keeps the freeze list muted
		// then. Trace: mute, a freeze starts, then unmute during it; the next Update compares the
		// stale false with true and mutes the list again, and when the freeze ends it compares
		// true with false and unmutes it.
		if (!MixerMuted)
		{
			preNotMuteTimeFreeze = IsTimeFreeze;
			if (IsTimeFreeze)
			{//mute
				ToggleMute(additionSoundMuteInTimeFreezeList, true);
			}
			else
			{//unMute
				ToggleMute(additionSoundMuteInTimeFreezeList, false);
			}
		}
	}


	public static void PlaySoundDelay(string sType, float delay){
		PlaySound(sType, 1, 1, delay);
	}

	public static void PlaySound(string sType, float volume = 1, float pitch = 1, float delay = 0){
		
		if(!string.IsNullOrEmpty(sType)){
			MasterAudio.PlaySound(sType, volume, pitch, delay);
		}
	}

	public static void PlaySound(string sType, Vector3 sposition, Transform parent, float volume = 1, float pitch = 1, float delay = 0){
		if(!string.IsNullOrEmpty(sType)){
			MasterAudio.PlaySound3DAtTransform(sType, parent, volume, pitch, delay);
		}
	}

	/// <summary>
	/// Returns the AudioSource on the variation MasterAudio played, or null when the name is empty
	/// or nothing was played.
	/// </summary>
	public static AudioSource PlaySoundWithReturn(string sType, float pitch=1){
		AudioSource source = null;
		if(!string.IsNullOrEmpty(sType)){
			PlaySoundResult result = MasterAudio.PlaySound(sType, 1, pitch);
			if (result!=null && result.ActingVariation!=null)
			{
				source = result.ActingVariation.GetComponent<AudioSource>();
			}
			else{
				source = null;
			}
		}
		else{
			source = null;
		}
		return source;
	}


	public static void StopSound(string sType){
		if(!string.IsNullOrEmpty(sType)){
			MasterAudio.StopAllOfSound(sType);
		}
	}
	
	public static void FadeOutAllOfSound(string sType, float fadeTime){
		if(!string.IsNullOrEmpty(sType)){
			MasterAudio.FadeOutAllOfSound(sType, fadeTime);
		}
	}

	public static void PlayMusic(string playlistName, float delayTime=0.5f, bool ignoreTimeScale = true){
        if (!string.IsNullOrEmpty(playlistName))
		{
			// A delay of zero or less starts at once; otherwise a DOTween delayed call starts it,
			// by default ignoring time scale.
			if (delayTime<=0)
			{
				StartPlaylist(playlistName);
			}
			else
			{
				DOVirtual.DelayedCall(delayTime, ()=>{StartPlaylist(playlistName);}, ignoreTimeScale);
			}
			
		}
	}

    static void StartPlaylist(string playlistName)
	{
		// Starts the playlist when the controller is not playing or holds another playlist name;
		// asking for the one already playing does nothing.
		if (MasterAudio.OnlyPlaylistController.PlaylistState != PlaylistController.PlaylistStates.Playing)
		{
			MasterAudio.StartPlaylist(playlistName);
		}

		if (MasterAudio.OnlyPlaylistController.PlaylistName!=playlistName)
		{
			MasterAudio.StartPlaylist(playlistName);
		}
	}

	public static void PauseMusic(){
		MasterAudio.PauseAllPlaylists();
	}

	public static void ResumeMusic(){
		MasterAudio.UnpauseAllPlaylists();
	}

	public static void StopMusic(){
		MasterAudio.StopAllPlaylists();
	}

	public static bool MixerMuted {
		get { return PersistentAudioSettings.MixerMuted == true; }
		set { 
			PersistentAudioSettings.MixerMuted = value;
			ToggleMute(additionSoundList, value);
			// Unmuting during a time freeze leaves the freeze list muted until
			// CheckTimeScaleAdditionMixerMuted sees the freeze end.
			if (!value && IsTimeFreeze)
			{
                //Don't do it;
			}
			else
			{
			ToggleMute(additionSoundMuteInTimeFreezeList, value);
		    }
	}
	}

	public static void AdditionSoundAudio(AudioSource audio, bool muteInTimeFreeze)
	{
		// Makes sure the checker exists so that an instance runs Update and follows freeze changes
		// for these sources.
		CheckTimeFreezeCheckerManager();

		if (muteInTimeFreeze)
		{
			AddToList(ref additionSoundMuteInTimeFreezeList, audio, MixerMuted);
		}
		else
		{
			AddToList(ref additionSoundList, audio, MixerMuted);
		}
	}

	public static void AdditionSoundAudio(List<AudioSource> audios, bool muteInTimeFreeze)
	{
		CheckTimeFreezeCheckerManager();

		if (muteInTimeFreeze)
		{
			AddToList(ref additionSoundMuteInTimeFreezeList, audios, MixerMuted);
		}
		else
		{
			AddToList(ref additionSoundList, audios, MixerMuted);
		}
	}

	public static bool MusicMuted{
		get { return PersistentAudioSettings.MusicMuted == true; }
		set { 
			PersistentAudioSettings.MusicMuted = value;
			// Mutes the extra music sources and pauses all playlists together, or unmutes them and
			// resumes the playlists.
			ToggleMute(additionMusicList, MusicMuted);
			if (value)	
				PauseMusic();
			else
				ResumeMusic();
		}
	}

	public static void AdditionMusicAudio(AudioSource audio)
	{
		AddToList(ref additionMusicList, audio, MusicMuted);
	}
	
	public static void AdditionMusicAudio(List<AudioSource> audios)
	{
		AddToList(ref additionMusicList, audios, MusicMuted);
	}
	#endregion

	static void ToggleMute(List<AudioSource> list, bool mute)
	{
		if (list.Count==0)
		{
			return;
		}
		for (int i = 0; i < list.Count; i++)
		{
            // Only sources whose mute flag differs are touched: muting pauses a playing source,
            // and unmuting calls UnPause on one that is not playing.
            if (list[i]!=null && list[i].mute!=mute)
            {
				list[i].mute = mute;
				if (mute)
				{
					if (list[i].isPlaying)
					list[i].Pause();
				}
				else
				{
					if (!list[i].isPlaying)
					list[i].UnPause();
				}
			}
		}
	}

	static void AddToList(ref List<AudioSource> list, AudioSource item, bool mute)
	{
		RemoveNullElement(ref list);

		// Null and already-listed items are ignored; a new item only gets its mute flag set,
		// without the pause or unpause that ToggleMute applies.
		if (item!=null && !list.Contains(item))
		{
			list.Add(item);
			item.mute = mute;
		}
	}

	static void AddToList(ref List<AudioSource> list, List<AudioSource> items, bool mute)
	{
		RemoveNullElement(ref list);

		for (int i = 0; i < items.Count; i++)
		{
			if (items[i]!=null && !list.Contains(items[i]))
			{
				list.Add(items[i]);
			}
		}

		// Applied to every passed item, including ones that were already in the list.
		ToggleMute(items, mute);
	}

	static void RemoveNullElement(ref List<AudioSource> list)
	{
		if (list.Count==0)
		{
			return;
		}
		for (int i = 0; i < list.Count; i++)
		{
			if (list[i]==null)
			{
				list.RemoveAt(i);
				i--;
			}
		}
	}

	//自身进行 有且只有1个 某个音效的播放控制 时走这个
	public static void CheckAndToggleSoundEffect(ref AudioSource soundEffect, string soundEffectName, bool turnOn)
	{
		// The ref slot keeps the source between calls: the first turnOn plays the named sound and
		// stores its source, and later calls reuse it with Play or Stop. If no source can be
		// obtained, nothing happens.
		if (turnOn && soundEffect==null)
		{
			soundEffect = SoundSetting.PlaySoundWithReturn(soundEffectName, 1);
		}
		if (soundEffect==null)
		{
			return;
		}
		if (turnOn && !soundEffect.isPlaying)
		{
			soundEffect.Play();
		}
		else if (!turnOn && soundEffect.isPlaying)
		{
			soundEffect.Stop();
		}
	}
}
