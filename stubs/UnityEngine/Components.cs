// Stand-in for the Unity engine's built-in components and assets that the scripts use: Animation
// (named clips that play for a length of time), AnimationCurve (linear between its keys),
// ParticleSystem, AudioSource, Collider and Material. Nothing is rendered or heard: playing logs.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	[Serializable]
	public class AnimationState
	{
		public string name;
		public float length;
		public float time;

		public float normalizedTime {
			get { return length > 0f ? time / length : 1f; }
		}
	}

	public sealed class Animation : Behaviour
	{
		public bool playAutomatically = true;
		[SerializeField] List<AnimationState> states = new List<AnimationState>();
		AnimationState playing;

		/// <summary>
		/// Adds a clip of that length; the first one added is the default clip.
		/// </summary>
		public void AddClip(string name, float length)
		{
			states.Add(new AnimationState { name = name, length = length });
		}

		public AnimationState this[string name] {
			get { return states.Find(s => s.name == name); }
		}

		public bool isPlaying {
			get { return playing != null; }
		}

		public bool IsPlaying(string name)
		{
			return playing != null && playing.name == name;
		}

		public bool Play()
		{
			return states.Count > 0 && Play(states[0].name);
		}

		public bool Play(string name)
		{
			playing = this[name];
			if (playing == null) {
				return false;
			}
			playing.time = 0f;
			Debug.Log(this.name + " plays animation " + name);
			return true;
		}

		void OnEnable()
		{
			if (playAutomatically) {
				Play();
			}
		}

		void Update()
		{
			if (playing != null) {
				playing.time += Time.deltaTime;
				if (playing.time >= playing.length) {
					playing = null;
				}
			}
		}
	}

	public struct Keyframe
	{
		public float time;
		public float value;

		public Keyframe(float time, float value)
		{
			this.time = time;
			this.value = value;
		}
	}

	[Serializable]
	public class AnimationCurve
	{
		public Keyframe[] keys;

		public AnimationCurve(params Keyframe[] keys)
		{
			this.keys = keys;
		}

		/// <summary>
		/// Unity interpolates with each key's tangents, so between keys its value differs from this
		/// straight line unless the tangents equal the segment's slope.
		/// </summary>
		public float Evaluate(float time)
		{
			if (keys.Length == 0) {
				return 0f;
			}
			if (time <= keys[0].time) {
				return keys[0].value;
			}
			for (int i = 1; i < keys.Length; i++) {
				if (time <= keys[i].time) {
					Keyframe a = keys[i - 1];
					Keyframe b = keys[i];
					return a.value + (b.value - a.value) * (time - a.time) / (b.time - a.time);
				}
			}
			return keys[keys.Length - 1].value;
		}
	}

	/// <summary>
	/// Unity's ParticleSystem derives from Component, not Behaviour.
	/// </summary>
	public sealed class ParticleSystem : Behaviour
	{
		public bool playOnAwake = true;
		bool playing;

		public bool isPlaying {
			get { return playing; }
		}

		public void Play()
		{
			playing = true;
			Debug.Log(name + " particles play");
		}

		public void Stop()
		{
			playing = false;
			Debug.Log(name + " particles stop");
		}

		void Awake()
		{
			if (playOnAwake) {
				Play();
			}
		}
	}

	public sealed class AudioSource : Behaviour
	{
		public void Play()
		{
			Debug.Log(name + " plays its sound");
		}
	}

	public class Collider : Behaviour
	{
	}

	public class Material : Object
	{
		/// <summary>
		/// A plain field here; Unity's color reads and writes the shader's main color property.
		/// </summary>
		public Color color = Color.white;
	}
}
