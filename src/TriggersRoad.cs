/*
 * Broadcasts a road event when the car's trigger touches a collider on layer 10, 11 or 12.
 */
using UnityEngine;

public class TriggersRoad : MonoBehaviour {

	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.layer == 10)
			Messenger.Invoke("OnFinishCurrentRoad");

		if(other.gameObject.layer == 11)
			Messenger.Invoke("OnEnterBrakingZone");

		if(other.gameObject.layer == 12)
			Messenger.Invoke("OnExitBrakingZone");
	}
	
	void OnTriggerExit(Collider other)
	{

	}
}
