/*
 * While the button's enter flag is set, the camera targets this object. On the first pass the
 * animation plays with its level_CutScene state at half speed. PlayerPrefs flags freeze the car's
 * control and motor speed.
 */
using UnityEngine;

public class Camera_Cutscene_Animation : MonoBehaviour {
	public CameraFollowing cam;
	public Button_Animation button;
	public Transform cameratarget;
	bool ones = true;
	public float ones1;
	public bool start;
	public float animationtime;
	string cutsceneanimtionname;
	float tim;

void Start() {
	cutsceneanimtionname = Application.loadedLevelName+"_CutScene";
}

void Update() {
if(button.enter){
	cam.target = transform;
	tim += 2f*Time.deltaTime;
	if(ones){
		animation[cutsceneanimtionname].speed = 0.5f;
		animation.Play();
		ones = false;
	}
PlayerPrefs.SetFloat("carcontrol",1);
PlayerPrefs.SetFloat("carmotorspeed1",1);
}

// ones1 reaching 1 clears those flags and hands the camera to cameratarget.
if(ones1>=1){ 
	button.enter = false;
PlayerPrefs.SetFloat("carcontrol",0);
PlayerPrefs.SetFloat("carmotorspeed1",0);
cam.target = cameratarget;
	}

}
}
