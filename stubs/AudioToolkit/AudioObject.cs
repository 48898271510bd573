// Stand-in for Audio Toolkit's AudioObject: one playing sound (its id and length); no audio device.
using UnityEngine;

public class AudioObject
{
	private float endtime;
	private bool paused;

	internal AudioObject(string audioID, float clipLength, bool loop)
	{
		this.audioID = audioID;
		this.clipLength = clipLength;
		endtime = loop ? float.MaxValue : Time.realtimeSinceStartup + clipLength;
	}

	public string audioID { get; private set; }
	public float clipLength { get; private set; }

	// A sound plays until its length has passed; music loops until it is stopped.
	internal bool IsPlaying
	{
		get { return !paused && Time.realtimeSinceStartup < endtime; }
	}

	internal bool IsAlive
	{
		get { return Time.realtimeSinceStartup < endtime; }
	}

	internal bool Paused
	{
		get { return paused; }
		set { paused = value; }
	}

	internal void Stop(float fadeOut)
	{
		endtime = Mathf.Min(endtime, Time.realtimeSinceStartup + fadeOut);
	}
}
