/*
 * Plays one music track at a time from Resources/Sounds and follows the music on/off setting.
 * PlaySong unloads any earlier clips, loads the named clip and plays it on this object's
 * AudioSource. MusicEnabled replays the last requested song or stops playback. Awake must run
 * before any static method, because it sets the instance, the audio source and the clip cache.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameSoundManager : MonoBehaviour {
	[System.NonSerialized]
	public AudioClip[] clips;
	/// <summary>
	/// Static cache that PlaySong leaves holding exactly the song it has just loaded.
	/// </summary>
	static Dictionary<string, AudioClip> _clips;

	public static GameSoundManager thisInstance;

	/// <summary>
	/// Recorded even while music is disabled, so switching music on later plays the most recently
	/// requested song.
	/// </summary>
	public string lastPlayedSong=string.Empty;
	
	void Awake () {
		thisInstance=this;
		thisInstanceAudioSource=GetComponent<AudioSource>();

		_clips = new Dictionary<string, AudioClip>();

		// Subscribed for this object's whole lifetime and removed in OnDestroy.
		AudioManager.UpdateMusicEnabledEvent+=MusicEnabled;
	}

	void OnDestroy()
	{
		AudioManager.UpdateMusicEnabledEvent-=MusicEnabled;
	}

	public void MusicEnabled(bool musicEnabled)
	{
		if(musicEnabled)
		{
	
			GameSoundManager.PlaySong(lastPlayedSong);
		}
		else
		{
			GameSoundManager.DisablePlayMode();
		}
	}

	/// <summary>
	/// Returns null before Awake has built the cache and for any name not currently loaded.
	/// </summary>
	public static AudioClip GetClip(string name) {
		if(_clips == null) return null;
		if(!_clips.ContainsKey(name)) return null;
		return _clips[name];
	}

	public static AudioSource thisInstanceAudioSource;
	public static bool isInPlayMode=false;

	public static void PlaySong(string passedName, float passedVolume=1.0f)
	{

		// This happens before the checks below, so a blocked request still becomes the song that
		// is replayed later.
		thisInstance.lastPlayedSong=passedName;

		// Stop, unload, load and play take place only while music is enabled and the name is
		// non-empty.
		if(AudioManager.musicEnabled && passedName!=string.Empty)
		{

			thisInstanceAudioSource.Stop();

			if(_clips!=null)
			{
				if(_clips.Count>0)
				{

					// Every cached clip is unloaded and the cache cleared, so adding the same name
					// again cannot collide with an old key.
					foreach (KeyValuePair<string, AudioClip> item in _clips)
			        {

		               if (item.Value != null)
		               {
		                   Resources.UnloadAsset(item.Value);
		               }

			        }

			        _clips.Clear();
				}
			}
			
			isInPlayMode=true;
			
			// Loaded by path under Resources/Sounds. The result is null if no AudioClip exists
			// there.
			AudioClip _newSoundEntry = Resources.Load("Sounds/"+passedName) as AudioClip;
			_clips.Add(passedName, _newSoundEntry);
			
			// The volume comes from GameManager.musicVolume.
			thisInstanceAudioSource.PlayOneShot(_newSoundEntry, GameManager.musicVolume);

		}


	}

	public static void DisablePlayMode()
	{
		thisInstanceAudioSource.Stop();
		isInPlayMode=false;
	}


        

}
