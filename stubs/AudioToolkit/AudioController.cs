// Stand-in for Audio Toolkit's AudioController: knows the sound ids a host registers, keeps what plays; no audio device.
using System.Collections.Generic;
using UnityEngine;

public class AudioController : SingletonMonoBehaviour<AudioController>
{
	private static readonly Dictionary<string, float> registered = new Dictionary<string, float>();

	private readonly List<AudioObject> playing = new List<AudioObject>();
	private readonly List<string> played = new List<string>();
	private AudioObject music;

	static AudioController()
	{
		EngineLoop.Resetting += registered.Clear;
	}

	// The host's part: the ids the game may play and the length of each clip in seconds (EngineLoop.Reset forgets them).
	public static void RegisterAudio(string audioID, float clipLength)
	{
		registered[audioID] = clipLength;
	}

	// Every id played (sounds and music) by the current instance, in order.
	public static IList<string> PlayedAudioIDs
	{
		get { return Instance != null ? Instance.played.AsReadOnly() : new List<string>().AsReadOnly(); }
	}

	public static string CurrentMusicID
	{
		get
		{
			AudioController ac = Instance;
			return ac != null && ac.music != null && ac.music.IsAlive ? ac.music.audioID : null;
		}
	}

	public static AudioObject Play(string audioID)
	{
		AudioController ac = Instance;
		if (ac == null)
		{
			Debug.LogWarning("AudioController: no instance, '" + audioID + "' not played");
			return null;
		}
		// No sound is played here: the returned object only times the registered clip length
		// against the real-time clock, whereas Audio Toolkit plays the clip through an audio
		// source.
		return ac.StartAudio(audioID, false);
	}

	public static AudioObject PlayMusic(string audioID)
	{
		AudioController ac = Instance;
		if (ac == null)
		{
			Debug.LogWarning("AudioController: no instance, music '" + audioID + "' not played");
			return null;
		}
		AudioObject obj = ac.StartAudio(audioID, true);
		if (obj != null)
		{
			if (ac.music != null)
			{
				ac.music.Stop(0f);
			}
			ac.music = obj;
		}
		return obj;
	}

	public static bool StopMusic()
	{
		return StopMusic(0f);
	}

	// The music ends once the fade-out time has passed.
	public static bool StopMusic(float fadeOut)
	{
		AudioController ac = Instance;
		if (ac == null || ac.music == null || !ac.music.IsAlive)
		{
			return false;
		}
		ac.music.Stop(fadeOut);
		return true;
	}

	public static bool PauseMusic()
	{
		AudioController ac = Instance;
		if (ac == null || ac.music == null || !ac.music.IsAlive)
		{
			return false;
		}
		ac.music.Paused = true;
		return true;
	}

	public static bool UnpauseMusic()
	{
		AudioController ac = Instance;
		if (ac == null || ac.music == null || !ac.music.Paused)
		{
			return false;
		}
		ac.music.Paused = false;
		return true;
	}

	public static void StopAll()
	{
		AudioController ac = Instance;
		if (ac == null)
		{
			return;
		}
		foreach (AudioObject obj in ac.playing)
		{
			obj.Stop(0f);
		}
		ac.playing.Clear();
		ac.music = null;
	}

	public static bool Stop(string audioID)
	{
		AudioController ac = Instance;
		if (ac == null)
		{
			return false;
		}
		bool stopped = false;
		foreach (AudioObject obj in ac.playing)
		{
			if (obj.audioID == audioID && obj.IsAlive)
			{
				obj.Stop(0f);
				stopped = true;
			}
		}
		ac.playing.RemoveAll(o => !o.IsAlive);
		return stopped;
	}

	public static bool IsPlaying(string audioID)
	{
		AudioController ac = Instance;
		if (ac == null)
		{
			return false;
		}
		ac.playing.RemoveAll(o => !o.IsAlive);
		return ac.playing.Exists(o => o.audioID == audioID && o.IsPlaying);
	}

	private AudioObject StartAudio(string audioID, bool loop)
	{
		float length;
		if (audioID == null || !registered.TryGetValue(audioID, out length))
		{
			Debug.LogWarning("AudioController: unknown audio id '" + audioID + "'");
			return null;
		}
		playing.RemoveAll(o => !o.IsAlive);
		AudioObject obj = new AudioObject(audioID, length, loop);
		playing.Add(obj);
		played.Add(audioID);
		return obj;
	}
}
