/*
 * Manages camera state and animations rather than moving the camera each frame. At start it parks
 * the follow target and view mode. Each physics step it reads the last checkpoint from PlayerPrefs
 * and plays the shake or brake animation when those flags are set. When the level-named intro
 * animation ends, it restores the saved target and mode and jumps to the checkpoint. Once Lockkey
 * is set it also handles stuck-car and backspace repositioning and cycles view presets with the C
 * key.
 */
using UnityEngine;

	[AddComponentMenu("Camera-Control/Smooth Follow")]
public class CameraFollowing : MonoBehaviour {
public bool shake = false;
	public Transform target;
	public Transform target1;
	public Countdown countdown;
	Transform savedtarget;
 public int changecameratarget = 1;
	private Vector3 lastcheckpoint_collider;
	public float distance = 10.0f;
	public float height = 5.0f;
	public GUISkin guiskin;
	public float heightDamping = 5.0f;
	public float rotationDamping = 3.0f;
	public float a;
	public float b;
	public float d;

	float camerawait;
	float tr;
	bool t;
	bool ckey;
	bool firsttime=false;
	float height1 = 1f;
	public float temp1=50;
	public float temp2=50;
	public float cameraspeed = 2;
	public float tim;
	public float calculatetime;
	bool ones=true;
	int savedcameratarget;
	bool fieldOfViewones=true;
	public bool cameraplayanimation;
	public bool camerabreakanimation;
void Start() {
	savedtarget = target;
	target = null;
	// Car reads cameratocar and takes input only when it, or its own startgame flag, is nonzero.
	PlayerPrefs.SetInt("cameratocar",0);
	savedcameratarget = changecameratarget;
	// Mode 5 matches none of the presets below, so distance and height keep their values during
	// the intro.
	changecameratarget = 5;
	countdown.star=true;
}
void FixedUpdate(){
		lastcheckpoint_collider.x=PlayerPrefs.GetFloat("uni_check_x");
		lastcheckpoint_collider.y=PlayerPrefs.GetFloat("uni_check_y");
		// The camera sits 150 units behind the checkpoint on z: a checkpoint at z 400 puts it at z
		// 250.
		lastcheckpoint_collider.z=PlayerPrefs.GetFloat("uni_check_z")-150;
	calculatetime += 2f*Time.deltaTime;
	if(shake){
	shake=false;
		animation.Play("camerashaking");
	}
	if(camerabreakanimation){
		camerabreakanimation = false;
		animation.Play("camerabrakeanimation");
	}
	// The intro animation is the state named after the loaded level, and its states play at
	// cameraspeed.
	if(animation.IsPlaying(Application.loadedLevelName)){
	foreach (AnimationState state in animation){
    state.speed = cameraspeed;
	}
	}
	// Once the level's intro animation is over, or return is pressed, the camera is handed back
	// once: ones then stays false.
	if(!animation.IsPlaying(Application.loadedLevelName) || Input.GetKeyDown("return"))
	if(ones){
	target = savedtarget;
	PlayerPrefs.SetInt("displayinfo",1);
	PlayerPrefs.SetInt("cameratocar",1);
	changecameratarget = savedcameratarget;
	countdown.star=true;
	ones = false;
	animation.Stop();
	transform.position = lastcheckpoint_collider;
	}

	if(PlayerPrefs.GetInt("Lockkey")!=0){
	if(PlayerPrefs.GetInt("PlayerStuck_camera")==1){
	PlayerPrefs.SetInt("PlayerStuck_camera",0);
	height1 = 100;
	transform.position = lastcheckpoint_collider;
}

// The z guard keeps the offset position beyond z 0.
if(Input.GetKeyDown("backspace") && PlayerPrefs.GetFloat("uni_check_z")>150){
transform.position = lastcheckpoint_collider;}

tr += 0.1f;
// FixedUpdate can run several times in one frame while GetKeyDown stays true. ckey stops those
// extra steps from advancing the mode more than once.
if (Input.GetKeyDown("c")&&!ckey){
		firsttime=true;
		ckey=true;
		changecameratarget ++;
		camerawait=0;
		// Modes cycle 1, 2, 3, 1; mode 4 gets its distance only if it was the saved starting mode.
		if(changecameratarget>3){
		changecameratarget=1;
		}
		}
		if(changecameratarget==3){
		distance =90.0f;
		height=-3.5f;
		b = 49;
		}
		if(changecameratarget==1){
		distance =120;
		height=20;
		b=1;
		}
		if(changecameratarget==2){
		 distance = 90.0f;
		 height = 20.0f;
		 b = 40f;
		 }
		 if(changecameratarget==4){distance =30.0f;}
		if(!Input.GetKeyDown("c")){ckey=false;}
		// height1 rises to 25 while reversing.
		if(Input.GetAxis("Vertical") < 0){height1 = 25f;}else{height1 = 1f;}
		if(Input.GetAxis("Vertical") < 0 && changecameratarget==2){height = 20f;}
}
		// This runs after the cameraspeed loop, so half speed wins in the same step.
		if(cameraplayanimation){
	foreach (AnimationState state in animation)
	{
    state.speed = 0.5f;
	}}
}

void LateUpdate()
{
}
void OnGUI (){
}
}
