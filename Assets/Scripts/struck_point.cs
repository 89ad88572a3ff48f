using System;
using UnityEngine;

[Serializable]
public class struck_point : MonoBehaviour
{
	public virtual void OnTriggerEnter(Collider other)
	{
		carbody carbody1 = (carbody) other.gameObject.GetComponent(typeof(carbody));
		Wheel wheel1 = (Wheel) other.gameObject.GetComponent(typeof(Wheel));
		Car car1 = (Car) other.gameObject.GetComponent(typeof(Car));
		DestoryMe destoryMe1 = (DestoryMe) other.gameObject.GetComponent(typeof(DestoryMe));
		DestoryMeWheel1 destoryMeWheel11 = (DestoryMeWheel1) other.gameObject.GetComponent(typeof(DestoryMeWheel1));
		DestoryMeWheel2 destoryMeWheel21 = (DestoryMeWheel2) other.gameObject.GetComponent(typeof(DestoryMeWheel2));
		DestoryMeWheel3 destoryMeWheel31 = (DestoryMeWheel3) other.gameObject.GetComponent(typeof(DestoryMeWheel3));
		Car_engine_tyer_Sound car_engine_tyer_Sound1 = (Car_engine_tyer_Sound) other.gameObject.GetComponent(typeof(Car_engine_tyer_Sound));
		// Any car body, wheel, car, engine-sound or DestoryMe part entering the zone flags the
		// player as stuck.
		if (carbody1 || wheel1 || car1 || destoryMe1 || destoryMeWheel11 || destoryMeWheel21 || destoryMeWheel31 || car_engine_tyer_Sound1)
		{
			PlayerPrefs.SetFloat("PlayerStuck", (float) 1);
			// GetKeyDown is true only in the frame the key goes down, so the flag clears only when
			// that frame is the entry frame.
			if (Input.GetKeyDown("backspace"))
				PlayerPrefs.SetFloat("PlayerStuck", (float) 0);
		}
	}

	public virtual void Main()
	{
	}
}
