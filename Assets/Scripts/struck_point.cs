/*
 * Sets PlayerStuck when an entering collider's object has any one of the eight components looked
 * up below.
 */
using System;
using UnityEngine;

[Serializable]
public class struck_point : MonoBehaviour
{
	public virtual void OnTriggerEnter(Collider other)
	{
		carbody carbody1 = other.gameObject.GetComponent<carbody>();
		Wheel wheel1 = other.gameObject.GetComponent<Wheel>();
		Car car1 = other.gameObject.GetComponent<Car>();
		DestoryMe destoryMe1 = other.gameObject.GetComponent<DestoryMe>();
		DestoryMeWheel1 destoryMeWheel11 = other.gameObject.GetComponent<DestoryMeWheel1>();
		DestoryMeWheel2 destoryMeWheel21 = other.gameObject.GetComponent<DestoryMeWheel2>();
		DestoryMeWheel3 destoryMeWheel31 = other.gameObject.GetComponent<DestoryMeWheel3>();
		Car_engine_tyer_Sound car_engine_tyer_Sound1 = other.gameObject.GetComponent<Car_engine_tyer_Sound>();
		// A missing component tests false, so any single present component is enough.
		if (carbody1 || wheel1 || car1 || destoryMe1 || destoryMeWheel11 || destoryMeWheel21 || destoryMeWheel31 || car_engine_tyer_Sound1)
		{
			PlayerPrefs.SetFloat("PlayerStuck", 1);
			// GetKeyDown is true only in the frame the key went down, so the flag clears only if
			// backspace is pressed in the same frame as the entry.
			if (Input.GetKeyDown("backspace"))
				PlayerPrefs.SetFloat("PlayerStuck", 0);
		}
	}

	public virtual void Main()
	{
	}
}
