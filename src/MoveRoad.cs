/*
 * Scrolls the material's main texture vertically to fake road movement, at a speed that grows with
 * each gear.
 */
using UnityEngine;

public class MoveRoad : MonoBehaviour
{
    [SerializeField]
    private float _scrollSpeed = 0.05f;
    private float _speed, offset;
	[SerializeField]
	private float _speedAddEachGear=0.05f;

    void Update()
    {
        // The modulo keeps the offset between -1 and 0 as it decreases, and the texture repeats
        // every whole unit. Speed is 0 until RestartRoad or InitSpeed sets it.
        offset = (offset + Time.deltaTime * -_speed) % 1;
        GetComponent<Renderer>().material.SetTextureOffset("_MainTex", new Vector2(0, offset));
    }

    public void IncreaseSpeed()
    {
        _speed += _speedAddEachGear;
    }

    public void RestartRoad()
    {
        _speed = _scrollSpeed;
    }
	
	public void InitSpeed(int numGear)
	{
		// For example, gear 3 with the defaults gives 0.05 × 3 + 0.05 = 0.2, the same as
		// restarting and then calling IncreaseSpeed three times.
		_speed = _speedAddEachGear*numGear+_scrollSpeed;
	}
}
