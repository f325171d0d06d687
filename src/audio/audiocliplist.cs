/*
 * Pairs an AudioClip with a typed key, plus an example UI sound enum.
 */
using UnityEngine;

namespace audio
{
    public interface IAudioClipInfo<T>
    {
        T cliptype { get; set; }
        AudioClip clip { get; set; }
    }
}

[System.Serializable]
public enum UISoundsExample
{
    None,
    ButtonUIExample
}
