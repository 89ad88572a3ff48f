using UnityEngine;

public class DestoryMeWheel1 : MonoBehaviour {

	// Use this for initialization
	void Start () {
    // Keeps this wheel set only when selectWheels is 2.
    if(PlayerPrefs.GetFloat("selectWheels") != 2)
        Destroy(gameObject);
	
	}
	
	
}
