using UnityEngine;

public class DestoryMeWheel3 : MonoBehaviour {

	// Use this for initialization
	void Start () {
    // Keeps this wheel set only when selectWheels is 4.
    if(PlayerPrefs.GetFloat("selectWheels") != 4)
        Destroy(gameObject);
	
	}
	
	
}
