// Stand-in for the Unity engine's Animation, Animator and ParticleSystem: clips play over time (no Unity here).
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class AnimationClip : Object
	{
		public float length { get; set; }
	}

	public class RuntimeAnimatorController : Object
	{
		public AnimationClip[] animationClips { get; set; } = new AnimationClip[0];
	}

	/// <summary>The clip a component plays, until its length has passed.</summary>
	public class Animation : Behaviour
	{
		internal static readonly List<Animation> playing = new List<Animation>();
		private AnimationClip current;
		private float time;

		public AnimationClip clip { get; set; }

		public bool isPlaying
		{
			get { return current != null; }
		}

		public bool Play()
		{
			return PlayClip(clip);
		}

		public void Stop()
		{
			current = null;
			playing.Remove(this);
		}

		internal bool PlayClip(AnimationClip c)
		{
			if (c == null) return false;
			current = c;
			time = 0f;
			if (!playing.Contains(this)) playing.Add(this);
			return true;
		}

		internal static void Tick(float dt)
		{
			foreach (Animation a in playing.ToArray())
			{
				if (a.destroyed || a.current == null || !a.isActiveAndEnabled) continue;
				a.time += dt;
				if (a.time >= a.current.length) a.Stop();
			}
			playing.RemoveAll(a => a.destroyed);
		}
	}

	/// <summary>Plays the controller's clip whose name is the state's name, as an Animation does.</summary>
	public class Animator : Animation
	{
		public RuntimeAnimatorController runtimeAnimatorController { get; set; }

		public void Play(string stateName)
		{
			if (runtimeAnimatorController == null) return;
			foreach (AnimationClip c in runtimeAnimatorController.animationClips)
			{
				if (c.name == stateName)
				{
					PlayClip(c);
					return;
				}
			}
		}
	}

	public class ParticleSystem : Component
	{
		public int particleCount { get; private set; }

		public void Emit(int count)
		{
			particleCount += count;
		}
	}
}
