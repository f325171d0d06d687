using System;
using UnityEngine;

[Serializable]
//Sound parameters helper class. Holds a parameter description and its value.
public class SoundParameters {
    #region FIELDS
    public FMOD.Studio.PARAMETER_DESCRIPTION Description;
    public float Value;
    #endregion
}
