/*
 * Case-insensitive string-to-enum parse; throws if the value matches no member.
 */
using UnityEngine;

public static class EnumUtil  {

	public static T ParseEnum<T>(string value) 
	{
		return (T) System.Enum.Parse(typeof(T), value, true /*ignore case*/ );
	}
}
