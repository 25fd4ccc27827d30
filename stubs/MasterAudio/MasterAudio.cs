// Replacement of Master Audio: the static sound-group API; each group is a hidden child object with an AudioSource, logged when it plays.
using DG.Tweening;
using UnityEngine;

namespace DarkTonic.MasterAudio
{
    public class PlaySoundResult
    {
        public SoundGroupVariation ActingVariation { get; internal set; }
    }

    /// <summary>The one variation of a sound group: a child of the MasterAudio object named after the group.</summary>
    public class SoundGroupVariation : MonoBehaviour
    {
        internal Transform follow;
        internal float groupVolume = 1;

        public AudioSource VarAudio
        {
            get { return GetComponent<AudioSource>(); }
        }

        public void JumpToTime(float timeToJumpTo)
        {
            VarAudio.time = timeToJumpTo;
        }

        void Update()
        {
            if (follow != null)
            {
                transform.position = follow.position;
            }
        }
    }

    /// <summary>Both the scene component and the static API. Created (DontDestroyOnLoad) on first use when the scene has none;
    /// all state lives on it and its children, so destroying it resets the audio.</summary>
    public class MasterAudio : MonoBehaviour
    {
        static MasterAudio instance;
        static PlaylistController playlistController;

        public static MasterAudio Instance
        {
            get
            {
                // If the scene has no MasterAudio object, this stub creates an empty one that
                // survives scene loads, unlike Master Audio, which expects one to be set up in the
                // scene and reports its absence as an error.
                if (Existing == null)
                {
                    GameObject go = new GameObject("MasterAudio");
                    DontDestroyOnLoad(go);
                    instance = go.AddComponent<MasterAudio>();
                }
                return instance;
            }
        }

        static MasterAudio Existing
        {
            get
            {
                if (instance == null)
                {
                    instance = FindObjectOfType<MasterAudio>();
                }
                return instance;
            }
        }

        public static PlaylistController OnlyPlaylistController
        {
            get
            {
                if (playlistController == null)
                {
                    playlistController = FindObjectOfType<PlaylistController>();
                }
                if (playlistController == null)
                {
                    GameObject go = new GameObject("PlaylistController");
                    go.transform.SetParent(Instance.transform);
                    playlistController = go.AddComponent<PlaylistController>();
                }
                return playlistController;
            }
        }

        public static PlaySoundResult PlaySound(string sType, float volumePercentage = 1f, float? pitch = null, float delaySoundTime = 0f)
        {
            return Play(sType, volumePercentage, pitch, delaySoundTime, null, false);
        }

        public static PlaySoundResult PlaySound3DAtTransform(string sType, Transform sourceTrans, float volumePercentage = 1f, float? pitch = null, float delaySoundTime = 0f)
        {
            return Play(sType, volumePercentage, pitch, delaySoundTime, sourceTrans, false);
        }

        public static PlaySoundResult PlaySound3DFollowTransform(string sType, Transform sourceTrans, float volumePercentage = 1f, float? pitch = null, float delaySoundTime = 0f)
        {
            return Play(sType, volumePercentage, pitch, delaySoundTime, sourceTrans, true);
        }

        public static void StopAllOfSound(string sType)
        {
            SoundGroupVariation v = Group(sType, false);
            if (v != null)
            {
                DOTween.Kill(v.VarAudio);
                v.VarAudio.Stop();
                Debug.Log("MasterAudio: stop " + sType);
            }
        }

        public static void FadeOutAllOfSound(string sType, float fadeTime)
        {
            SoundGroupVariation v = Group(sType, false);
            if (v != null)
            {
                AudioSource source = v.VarAudio;
                DOTween.Kill(source);
                DOTween.To(() => source.volume, x => source.volume = x, 0, fadeTime).SetTarget(source).SetEase(Ease.Linear).SetUpdate(true)
                    .OnComplete(source.Stop);
            }
        }

        /// <summary>Fades the group's variation from its current volume to newVolume, which becomes the group volume.</summary>
        public static void FadeSoundGroupToVolume(string sType, float newVolume, float fadeTime)
        {
            SoundGroupVariation v = Group(sType, true);
            DOTween.Kill(v);
            DOTween.To(() => v.VarAudio.volume, x =>
            {
                v.groupVolume = x;
                v.VarAudio.volume = x;
            }, newVolume, fadeTime).SetTarget(v).SetEase(Ease.Linear).SetUpdate(true);
        }

        public static void StartPlaylist(string playlistName)
        {
            OnlyPlaylistController.StartPlaylist(playlistName);
        }

        /// <summary>There is one playlist controller ("~only~"), so the controller name is not looked at.</summary>
        public static void StartPlaylist(string playlistControllerName, string playlistName)
        {
            OnlyPlaylistController.StartPlaylist(playlistName);
        }

        public static void TriggerNextPlaylistClip(string playlistControllerName)
        {
            OnlyPlaylistController.NextClip();
        }

        public static void FadePlaylistToVolume(string playlistControllerName, float targetVolume, float fadeTime)
        {
            OnlyPlaylistController.FadeToVolume(targetVolume, fadeTime);
        }

        public static void PauseAllPlaylists()
        {
            OnlyPlaylistController.SetState(PlaylistController.PlaylistStates.Playing, PlaylistController.PlaylistStates.Paused);
        }

        public static void UnpauseAllPlaylists()
        {
            OnlyPlaylistController.SetState(PlaylistController.PlaylistStates.Paused, PlaylistController.PlaylistStates.Playing);
        }

        public static void StopAllPlaylists()
        {
            OnlyPlaylistController.SetState(null, PlaylistController.PlaylistStates.Stopped);
        }

        public static void StopMixer()
        {
            foreach (SoundGroupVariation v in Variations())
            {
                DOTween.Kill(v.VarAudio);
                v.VarAudio.Stop();
            }
            Debug.Log("MasterAudio: stop mixer");
        }

        public static void PauseMixer()
        {
            foreach (SoundGroupVariation v in Variations())
            {
                v.VarAudio.Pause();
            }
            Debug.Log("MasterAudio: pause mixer");
        }

        public static void UnpauseMixer()
        {
            foreach (SoundGroupVariation v in Variations())
            {
                v.VarAudio.UnPause();
            }
            Debug.Log("MasterAudio: unpause mixer");
        }

        internal static void ApplyMixerMute(bool muted)
        {
            foreach (SoundGroupVariation v in Variations())
            {
                v.VarAudio.mute = muted;
            }
        }

        static SoundGroupVariation[] Variations()
        {
            MasterAudio ma = Existing;
            return ma == null ? new SoundGroupVariation[0] : ma.GetComponentsInChildren<SoundGroupVariation>(true);
        }

        static SoundGroupVariation Group(string sType, bool create)
        {
            MasterAudio ma = create ? Instance : Existing;
            if (ma == null)
            {
                return null;
            }
            Transform child = ma.transform.Find(sType);
            SoundGroupVariation v = child != null ? child.GetComponent<SoundGroupVariation>() : null;
            // An unknown group is created on demand with one variation whose clip is
            // Resources.Load of the group name; if no such clip exists, the AudioSource gets a
            // null clip and plays nothing. Master Audio instead plays only groups set up on its
            // object and reports an unknown group.
            if (v == null && create)
            {
                GameObject go = new GameObject(sType);
                go.transform.SetParent(ma.transform);
                go.AddComponent<AudioSource>().clip = Resources.Load<AudioClip>(sType);
                v = go.AddComponent<SoundGroupVariation>();
            }
            return v;
        }

        static PlaySoundResult Play(string sType, float volume, float? pitch, float delay, Transform sourceTrans, bool follow)
        {
            SoundGroupVariation v = Group(sType, true);
            AudioSource source = v.VarAudio;
            DOTween.Kill(source);
            source.volume = volume * v.groupVolume;
            if (pitch.HasValue)
            {
                source.pitch = pitch.Value;
            }
            source.mute = PersistentAudioSettings.MixerMuted == true;
            v.follow = follow ? sourceTrans : null;
            if (sourceTrans != null)
            {
                v.transform.position = sourceTrans.position;
            }
            Debug.Log("MasterAudio: play " + sType + (delay > 0 ? " after " + delay + " s" : ""));
            if (delay > 0)
            {
                // A delayed play is a DOTween call targeted at the source, so the
                // DOTween.Kill(source) in StopAllOfSound, StopMixer or a later Play cancels it
                // before it fires.
                DOVirtual.DelayedCall(delay, source.Play).SetTarget(source);
            }
            else
            {
                source.Play();
            }
            return new PlaySoundResult { ActingVariation = v };
        }
    }

    /// <summary>The single playlist controller: which playlist, its state, clip index and volume.</summary>
    public class PlaylistController : MonoBehaviour
    {
        public enum PlaylistStates
        {
            Stopped,
            Playing,
            Paused
        }

        internal int clipIndex;
        internal float volume = 1;

        public PlaylistStates PlaylistState { get; private set; }

        public string PlaylistName { get; private set; }

        /// <summary>Music muted in the settings: a muted playlist stays silent (paused) when started or resumed.</summary>
        static bool Muted
        {
            get { return PersistentAudioSettings.MusicMuted == true; }
        }

        internal void StartPlaylist(string playlistName)
        {
            // The controller plays no music: starting, NextClip, FadeToVolume and SetState only
            // update the name, index, volume and state and log them. Master Audio's playlist
            // controller plays the playlist's songs.
            PlaylistName = playlistName;
            clipIndex = 0;
            PlaylistState = Muted ? PlaylistStates.Paused : PlaylistStates.Playing;
            Debug.Log("MasterAudio: start playlist " + playlistName + (Muted ? " (muted)" : ""));
        }

        internal void NextClip()
        {
            clipIndex++;
            Debug.Log("MasterAudio: next clip " + clipIndex + " of playlist " + PlaylistName);
        }

        internal void FadeToVolume(float targetVolume, float fadeTime)
        {
            DOTween.Kill(this);
            DOTween.To(() => volume, x => volume = x, targetVolume, fadeTime).SetTarget(this).SetEase(Ease.Linear).SetUpdate(true);
        }

        /// <summary>Moves from state `from` (any state when null) to `to`.</summary>
        internal void SetState(PlaylistStates? from, PlaylistStates to)
        {
            if ((from == null || PlaylistState == from) && !(to == PlaylistStates.Playing && Muted))
            {
                PlaylistState = to;
                Debug.Log("MasterAudio: playlist " + PlaylistName + " " + to);
            }
        }
    }

    /// <summary>Mute settings kept in PlayerPrefs (1 muted, 0 not, no key when null).</summary>
    public static class PersistentAudioSettings
    {
        public static bool? MixerMuted
        {
            get { return Read("MA_sfxMute"); }
            set
            {
                Write("MA_sfxMute", value);
                MasterAudio.ApplyMixerMute(value == true);
            }
        }

        public static bool? MusicMuted
        {
            get { return Read("MA_musicMute"); }
            set { Write("MA_musicMute", value); }
        }

        static bool? Read(string key)
        {
            return PlayerPrefs.HasKey(key) ? PlayerPrefs.GetInt(key) == 1 : (bool?)null;
        }

        static void Write(string key, bool? value)
        {
            if (value.HasValue)
            {
                PlayerPrefs.SetInt(key, value.Value ? 1 : 0);
            }
            else
            {
                PlayerPrefs.DeleteKey(key);
            }
        }
    }
}
