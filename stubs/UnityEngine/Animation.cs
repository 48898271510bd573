// Stand-in for the Unity engine's Animation, Animator and ParticleSystem: clips play over time and fire their events (no Unity here).
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class AnimationEvent
	{
		public float time { get; set; }

		public string functionName { get; set; }

		public string stringParameter { get; set; }
	}

	public sealed class AnimationClip : Object
	{
		internal readonly List<AnimationEvent> events = new List<AnimationEvent>();

		public float length { get; set; }

		public void AddEvent(AnimationEvent evt)
		{
			events.Add(evt);
		}
	}

	public class RuntimeAnimatorController : Object
	{
		public AnimationClip[] animationClips { get; set; } = new AnimationClip[0];
	}

	/// <summary>The clip a component plays; it sends each event's message to the GameObject when its time comes.</summary>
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
				AnimationClip c = a.current;
				float from = a.time;
				a.time += dt;
				if (a.time >= c.length) a.Stop();
				foreach (AnimationEvent e in c.events.ToArray())
				{
					if (e.time <= a.time && (e.time > from || (from == 0f && e.time == 0f)))
					{
						a.gameObject.SendMessage(e.functionName, e.stringParameter);
					}
				}
			}
			playing.RemoveAll(a => a.destroyed);
		}
	}

	/// <summary>Plays the controller's clip whose name is the state's name, as an Animation does.</summary>
	public class Animator : Animation
	{
		public RuntimeAnimatorController runtimeAnimatorController { get; set; }

		public new void Play(string stateName)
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

		public void Clear()
		{
			particleCount = 0;
		}
	}
}
