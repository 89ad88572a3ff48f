using UnityEngine;

public class DestoryMeWheel2 : MonoBehaviour {

	// Use this for initialization
	void Start () {
    // Keeps this wheel set only when selectWheels is 3.
    if(PlayerPrefs.GetFloat("selectWheels") != 3)
        Destroy(gameObject);
	
	}
	
	
}
