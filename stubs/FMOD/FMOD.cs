// Stand-in for the FMOD Studio sound engine and its Unity integration (a sound device): an event
// made from a path keeps whether it is paused or released and its timeline position. No audio.
using System.Collections.Generic;

public class FMODAsset : UnityEngine.Object
{
	public string path;
}

public class FMOD_StudioSystem
{
	private static readonly FMOD_StudioSystem _instance = new FMOD_StudioSystem();

	/// <summary>Every event made so far, for the host to show.</summary>
	public readonly List<FMOD.Studio.EventInstance> events = new List<FMOD.Studio.EventInstance>();

	public static FMOD_StudioSystem instance
	{
		get { return _instance; }
	}

	public FMOD.Studio.EventInstance GetEvent(string path)
	{
		FMOD.Studio.EventInstance instance = new FMOD.Studio.EventInstance(path);
		events.Add(instance);
		return instance;
	}
}

namespace FMOD.Studio
{
	public enum STOP_MODE
	{
		ALLOWFADEOUT
	}

	public struct PARAMETER_DESCRIPTION
	{
	}

	public class ParameterInstance
	{
		public void setValue(float newValue)
		{
		}
	}

	public class EventInstance
	{
		public readonly Dictionary<string, ParameterInstance> parameters = new Dictionary<string, ParameterInstance>();
		private int _position;

		public EventInstance(string path)
		{
			this.path = path;
		}

		public string path { get; private set; }
		public bool paused { get; private set; }
		public bool released { get; private set; }

		public void start()
		{
			_position = 0;
		}

		public void stop(STOP_MODE mode)
		{
		}

		public void setPaused(bool value)
		{
			paused = value;
		}

		public void getTimelinePosition(out int position)
		{
			position = _position;
		}

		public void setTimelinePosition(int position)
		{
			_position = position;
		}

		public void getParameter(string name, out ParameterInstance instance)
		{
			if (!parameters.TryGetValue(name, out instance))
			{
				parameters[name] = instance = new ParameterInstance();
			}
		}

		public void release()
		{
			released = true;
		}
	}
}
