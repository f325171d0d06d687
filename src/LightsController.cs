/*
 * Drives the starting-grid light row. OnChangeColorRed lights one position with the red LED
 * sprite. TurnLightsOff resets the first Init-given number of positions to the offline sprite.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LightsController : MonoBehaviour {

	[SerializeField]
	private GameObject[] _backgroundLights;

	[SerializeField]
	private GameObject[] _lights;

	[SerializeField]
	private GameObject[] _ledsLights;

	[SerializeField]
	private string _nameTexture;

	[SerializeField]
	private string _nameOfflineLedSprite;

	[SerializeField]
	private string _nameRedLedSprite;

	private Dictionary<string, Sprite> _allSprites;

	private int _numSemaphores;

	private Sprite _spriteLed;

	/// <summary>
	/// Needs Start to have loaded the sprite dictionary; num indexes all three arrays directly, so
	/// it must be within their bounds.
	/// </summary>
	public void OnChangeColorRed(int num)
	{
		_spriteLed = _allSprites[_nameRedLedSprite];
		_backgroundLights[num].SetActive(true);
        _lights[num].SetActive(true);
        _ledsLights[num].GetComponent<Image>().overrideSprite = _spriteLed;
	}

	public void OnStartRace()
	{
		TurnLightsOff();
	}

	private void TurnLightsOff()
	{
		_spriteLed = _allSprites[_nameOfflineLedSprite];

		// Every array needs at least _numSemaphores entries; if Init has not run, the count is
		// zero and nothing is reset.
		for (int i = 0; i < _numSemaphores; ++i)
		{
			_backgroundLights[i].SetActive(false);
			_lights[i].SetActive(false);
			_ledsLights[i].GetComponent<Image>().overrideSprite = _spriteLed;
		}
	}

	private void Start()
	{
		//Sprites
		_allSprites = AssetResolution_SpriteDictionaryHolder.GetTextureDictionary(_nameTexture);
	}

	public void Init(int numSemaphores)
	{
		_numSemaphores = numSemaphores;
	}

	public void RestoreVariablesNewGame()
	{
		TurnLightsOff();
	}

}
