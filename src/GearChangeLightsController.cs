/*
 * Switches three gear lights (green, red, blue) between separate off and on objects, and tints an
 * array of pre-lights with an on or off colour. Pre-lights turn on from "OnPreLightChangeColor"
 * Messenger events carrying an index; the listener is added in Awake and removed in OnDestroy.
 * RestartLights puts every light back to off.
 */
using UnityEngine;

public class GearChangeLightsController : MonoBehaviour
{
    [SerializeField]
    private GameObject _greenLightOff, _redLightOff, _blueLightOff, _greenLightOn, _redLightOn, _blueLightOn;
    [SerializeField]
    private GameObject[] _preLights;
    [SerializeField]
    private Color _colorPreOn, _colorPreOff;

    private void Awake()
    {
        Messenger<int>.AddListener("OnPreLightChangeColor", PreChangeGearColor);
    }

    private void OnDestroy()
    {
        Messenger<int>.RemoveListener("OnPreLightChangeColor", PreChangeGearColor);
    }
    
    public int GetNumPreLights()
    {
        return _preLights.Length;
    }

    public void OnChangeColor(LightsGear lightGear)
    {
        // Any LightsGear value other than these three leaves the lights unchanged.
        switch (lightGear)
        {
            case LightsGear.LightGreen:
                _greenLightOff.SetActive(false);
                _greenLightOn.SetActive(true);
                break;
            case LightsGear.LightRed:
                _redLightOff.SetActive(false);
                _redLightOn.SetActive(true);
                break;
            case LightsGear.LightBlue:
                _blueLightOff.SetActive(false);
                _blueLightOn.SetActive(true);
                break;
        }
    }

    public void RestartLights()
    {
        _greenLightOff.SetActive(true);
        _greenLightOn.SetActive(false);
        _redLightOff.SetActive(true);
        _redLightOn.SetActive(false);
        _blueLightOff.SetActive(true);
        _blueLightOn.SetActive(false);
        // Every pre-light is returned to the off colour through the same index-based method that
        // the events use.
        for (int i = 0; i < _preLights.Length; i++)
        {
            PreChangeGearColor(i, _colorPreOff);
        }
    }

    public void PreChangeGearColor(int numPre)
    {
        // numPre must be a valid index into _preLights, otherwise the array access throws.
        PreChangeGearColor(numPre, _colorPreOn);
    }

    public void PreChangeGearColor(int numPre, Color color)
    {
        // Unassigned or destroyed entries fail this check and are skipped.
        if (_preLights[numPre])
        {
            _preLights[numPre].GetComponent<SpriteRenderer>().color = color;
        }
    }

	// Use this for initialization
	void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
	}
}
