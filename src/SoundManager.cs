using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class Parameters
{
	public ParametersEnum ParameterEnum;
	public string ParametersName;
}

[Serializable]
public class SoundAsset
{
	public Sounds Sound;
	public FMODAsset Asset;
	public Parameters[] Parameters;
}

/// <summary>
/// Holds one FMOD event instance per Sounds value. The instances are created in Awake and stopped
/// and released in OnDisable.
/// </summary>
public class SoundManager : SingletonGameObject<SoundManager>
{
	#region FIELDS
	[SerializeField, Header("SOUNDS")]
	private SoundAsset[] _sounds = null;

	Dictionary<Sounds, FMOD.Studio.EventInstance> _soundsDictionary;
	Dictionary<Sounds, Dictionary<ParametersEnum, FMOD.Studio.ParameterInstance>> _parametersDictionary;

	float _time;
	bool _pausedSound = false;
	#endregion

	#region PROPERTIES
	public SoundAsset[] AllSounds {
		get {
			return _sounds;
		}
	}
	public bool PausedSound {
		get {
			return _pausedSound;
		}
		set {
			_pausedSound = value;
		}
	}
	#endregion

	#region MAIN METHODS
	// Use this for initialization
	void Awake()
	{  
		InitSounds();
	}  

	#region INIT
	/// <summary>
	/// Inits the sounds.
	/// </summary>
	void InitSounds()
	{
		_soundsDictionary = new Dictionary<Sounds, FMOD.Studio.EventInstance>();
		// Must run before InitParameters, which reads the event instances from _soundsDictionary.
		InitAssets();

		_parametersDictionary = new Dictionary<Sounds, Dictionary<ParametersEnum, FMOD.Studio.ParameterInstance>>();
		InitParameters();
	}

	/// <summary>
	/// Inits the assets.
	/// </summary>
	void InitAssets()
	{
		for (int i = 0; i < _sounds.Length; i++) 
		{
			if(_sounds[i].Asset != null)
			{
				FMOD.Studio.EventInstance instance = FMOD_StudioSystem.instance.GetEvent(_sounds[i].Asset.path);
				// If two entries share the same Sound, the later one replaces the earlier in the
				// dictionary.
				_soundsDictionary[_sounds[i].Sound] = instance;
			}
		}        
	}

	/// <summary>
	/// Inits the parameters.
	/// </summary>
	void InitParameters()
	{
		for (int i = 0; i < _sounds.Length; i++) 
		{
			// Only sounds with an asset have an event instance, so only those can look up
			// parameters.
			if(_sounds[i].Parameters != null && _sounds[i].Asset != null)
			{

				Parameters[] soundparameters = _sounds[i].Parameters;
				if(soundparameters.Length > 0)
				{
					_parametersDictionary[_sounds[i].Sound] = new Dictionary<ParametersEnum, FMOD.Studio.ParameterInstance>();
					for(int j = 0; j < soundparameters.Length; j ++)
					{
						string name = soundparameters[j].ParametersName;
						FMOD.Studio.EventInstance instance = _soundsDictionary[_sounds[i].Sound];

						FMOD.Studio.ParameterInstance param = default(FMOD.Studio.ParameterInstance);
						instance.getParameter(name,out param);
						// If a ParameterEnum repeats within one sound, the last entry wins.
						_parametersDictionary[_sounds[i].Sound][soundparameters[j].ParameterEnum] = param;
					}
					_sounds[i].Parameters = soundparameters;
				}
				else {
					// A sound with an asset but no parameters still gets an empty map, so
					// SetParameter finds the sound but not the parameter.
					_parametersDictionary[_sounds[i].Sound] = new Dictionary<ParametersEnum, FMOD.Studio.ParameterInstance>();
					_sounds[i].Parameters = null;
				}
			}
			else {
				// Sounds without an asset or parameters end with Parameters set to null, so
				// AllSounds exposes null rather than an empty array.
				_sounds[i].Parameters = null;
			}
		}
	}
	#endregion

	/// <summary>
	/// Plays the sound.
	/// </summary>
	/// <param name="sound">Sound.</param>
	public void PlaySound(Sounds sound)
	{
		// Sounds with no registered asset are ignored without error.
		if (_soundsDictionary.ContainsKey(sound))
		{
			_soundsDictionary[sound].start();
		}
	}

	/// <summary>
	/// Stops the sound.
	/// </summary>
	/// <param name="sound">Sound.</param>
	public void StopSound(Sounds sound)
	{
		if (_soundsDictionary.ContainsKey(sound))
		{
			_soundsDictionary[sound].stop(FMOD.Studio.STOP_MODE.ALLOWFADEOUT);
		}
	}

	/// <summary>
	/// Pauses all sounds
	/// </summary>
	public void PauseSounds()
	{
		foreach(FMOD.Studio.EventInstance value in _soundsDictionary.Values)
		{
			// Pauses or resumes depending on PausedSound, so set that property before calling.
			value.setPaused(_pausedSound);
		}
	}

	/// <summary>
	/// Set the time line position of a sound.
	/// </summary>
	/// <param name="sound">Sound.</param>
	/// <param name="time">Time.</param>
	public void SetTimeLinePosition(Sounds sound, int time)
	{
		if (_soundsDictionary.ContainsKey(sound))
		{
			_soundsDictionary[sound].setTimelinePosition(time);
		}
	}

	/// <summary>
	/// Get the time line position of a sound.
	/// </summary>
	/// <returns>The time line position.</returns>
	/// <param name="sound">Sound.</param>
	public int GetTimeLinePosition(Sounds sound)
	{
		// Stays 0 when the sound is not registered.
		int time = 0;
		if (_soundsDictionary.ContainsKey(sound))
		{
			_soundsDictionary[sound].getTimelinePosition(out time);
		}

		return time;
	}

	/// <summary>
	/// Sets the parameter value.
	/// </summary>
	/// <param name="sound">Sound.</param>
	/// <param name="parameter">Parameter.</param>
	/// <param name="value">Value.</param>
	public void SetParameter(Sounds sound, ParametersEnum parameter, float value)
	{
		if (_parametersDictionary.ContainsKey(sound) && _parametersDictionary[sound].ContainsKey(parameter))
		{
			_parametersDictionary[sound][parameter].setValue(value);
		}
	}
    
	/// <summary>
	/// Raises the disable event. Stops and releases all sounds
	/// </summary>
	void OnDisable()
	{
		//stop all sounds 
		foreach (KeyValuePair<Sounds, FMOD.Studio.EventInstance> kv in _soundsDictionary)
		{
			kv.Value.stop (FMOD.Studio.STOP_MODE.ALLOWFADEOUT);
			// Stops with fade-out first, then releases the instance.
			kv.Value.release ();
		}
	}

	public void AddButtonsSound(Button[] buttons, Sounds sound) {
		if (buttons != null) {
			foreach (Button b in buttons) {
				if (b) {
					// The listener captures the sound. Calling this twice for the same button adds
					// a second listener, and the sound plays twice per click.
					b.onClick.AddListener (delegate {
						PlaySound (sound);
					});
				}
			}
		} 
	}
	#endregion
}
