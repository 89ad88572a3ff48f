/*
 * Plays a spark sound and spawns a smoke emitter where this trigger touches something. Update
 * stores the absolute world-z velocity of the car's rigidbody. Smoke spawns on entry, and on every
 * stay step, while that speed is above 1 and uni_camera_Blur is 0.
 */
using UnityEngine;

 public class Spark : MonoBehaviour {
public  ParticleEmitter smookk;
public Car car;
float speed;

 void Start(){
 audio.volume = PlayerPrefs.GetFloat("uni_mastervolume");
}

void Update(){
speed = Mathf.Abs(car.rigidbody.velocity.z);
}

void OnTriggerEnter(Collider other){
audio.volume = PlayerPrefs.GetFloat("uni_mastervolume");
audio.Play ();

     if(speed > 1 && PlayerPrefs.GetInt("uni_camera_Blur") == 0){
     audio.Play ();
Instantiate(smookk,transform.position,transform.rotation) ;
}
}

void OnTriggerStay(Collider other){

     if(speed > 1 && PlayerPrefs.GetInt("uni_camera_Blur") == 0){
Instantiate(smookk,transform.position,transform.rotation) ;
}


}

void OnTriggerExit(Collider other){

}
}
