// Stand-in for the Unity engine's legacy Animation and the Animator: they play placeholder clips
// that the host gives an object. A clip has a length, its events (each sent to the object with
// SendMessage at its time) and, where a scene moves the object, the local position it ends at (the
// object goes there in a straight line). No other curves.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class AnimationEvent
	{
		public float time;
		public string functionName;
	}

	public class AnimationClip : Object
	{
		public float length;
		public AnimationEvent[] events = new AnimationEvent[0];
		public Vector3? position;
	}

	/// <summary>Plays one clip at a time for the Animation and the Animator.</summary>
	public abstract class ClipPlayer : Behaviour
	{
		internal readonly Dictionary<string, AnimationClip> _clips = new Dictionary<string, AnimationClip>();
		private AnimationClip _playing;
		private AnimationEvent[] _events;
		private float _time;
		private int _nextEvent;
		private Vector3 _from;

		internal float _speed = 1f;

		/// <summary>The name of the clip playing or played last.</summary>
		public string current { get; private set; }

		public void AddClip(AnimationClip clip, string newName)
		{
			clip.name = newName;
			_clips[newName] = clip;
		}

		internal bool PlayClip(string clipName)
		{
			current = clipName;
			_clips.TryGetValue(clipName, out _playing);
			_events = _playing == null ? null : _playing.events.OrderBy(e => e.time).ToArray();
			_time = 0;
			_nextEvent = 0;
			_from = transform.localPosition;
			return _playing != null;
		}

		internal override void Tick()
		{
			AnimationClip clip = _playing;
			if (clip == null)
			{
				return;
			}
			_time += Time.deltaTime * _speed;
			if (clip.position.HasValue)
			{
				transform.localPosition = clip.length > 0 ? Vector3.Lerp(_from, clip.position.Value, _time / clip.length) : clip.position.Value;
			}
			AnimationEvent[] events = _events;
			while (_playing == clip && _nextEvent < events.Length && events[_nextEvent].time <= _time)
			{
				gameObject.SendMessage(events[_nextEvent++].functionName);
			}
			if (_playing == clip && _time >= clip.length)
			{
				_playing = null;
			}
		}
	}

	public class Animation : ClipPlayer
	{
		public AnimationClip clip;

		public bool Play()
		{
			return PlayClip(clip.name);
		}

		public bool Play(string animation)
		{
			return PlayClip(animation);
		}
	}

	public class Animator : ClipPlayer
	{
		public float speed
		{
			get { return _speed; }
			set { _speed = value; }
		}

		public void Play(string stateName)
		{
			PlayClip(stateName);
		}
	}
}
