/*
 * While anim is set, the camera targets this object, its animation plays once, and the car is held
 * at zero motor speed. Pressing Enter ends this, restores the original target, starts the game and
 * sets Lockkey.
 */
using UnityEngine;

public class CameraMove : MonoBehaviour {
	public CameraFollowing cam;
	public Car car;
	public Countdown count;
	Transform originaltarget;
	bool ones = true;
	bool anim=true;
	public float tim;
	public float startgametime;
void Start() {
	originaltarget = cam.target;
}
void Update() {
if(anim){
	tim += 2f*Time.deltaTime;
	cam.target = transform;
	if(ones){animation.Play();ones = false;}	
	car.carcontrol = true;
	car.motorSpeed=0;
}
	if(Input.GetButton("Enter")){
	anim=false;
	car.carcontrol=false;
	car.startgame=true;
	PlayerPrefs.SetInt("Lockkey",1);
	cam.target = originaltarget;
}
}
}
