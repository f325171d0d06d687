/*
 * Serializable record of one gear's name and timing values, including sound.
 */
using System;

[Serializable]
public class Gear
{
	public string _name;
	public float _totalTime;
	public int _percentageTimeChangingGear;

	//Sound
	public int _perfectTimeInSound;
}
