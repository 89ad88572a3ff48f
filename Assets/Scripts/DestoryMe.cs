using UnityEngine;

public class DestoryMe : MonoBehaviour {

	// Use this for initialization
	void Start () {
    // Keeps this wheel set only when selectWheels is 1.
    if(PlayerPrefs.GetFloat("selectWheels") != 1)
        Destroy(gameObject);
	
	}
	
	
}
