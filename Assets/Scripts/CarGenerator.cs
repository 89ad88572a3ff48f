/*
 * Spawns car1 at this spawner's pose on Awake and stores that position in PlayerPrefs; Start then
 * sets the time scale back to 1.
 */
using UnityEngine;

public class CarGenerator : MonoBehaviour {
public GameObject car1;
public GameObject car2;
public GameObject car3;
public GameObject car4;
   
     void Start (){
    Time.timeScale = 1;
    }



 void Awake () {
 
Instantiate(car1, transform.position, transform.rotation); 
PlayerPrefs.SetFloat("uni_check_x",transform.position.x);
PlayerPrefs.SetFloat("uni_check_y",transform.position.y);
PlayerPrefs.SetFloat("uni_check_z",transform.position.z);
}

}
