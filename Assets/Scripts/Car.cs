/*
 * Drives the player car through physics and PlayerPrefs keys shared with the camera scripts. Start
 * sets the centre of mass, finds the four wheel children and gives them this Car and their driven
 * flags. Each physics step handles checkpoint and reload resets once Lockkey is set, and gathers
 * keyboard or PlayerPrefs input when control is allowed. It then pushes the body with relative
 * torque and force, and integrates motorSpeed from torque, acceleration, boosters and drag,
 * copying it to the driven wheels. Collision and trigger callbacks update the contact flags, the
 * finish flag and carcontrol.
 */
using UnityEngine;

public class Car : MonoBehaviour {
	Transform wheelFL;
	Transform wheelFR;
	Transform wheelBL;
	Transform wheelBR;
	Wheel scriptWheelFL;
	Wheel scriptWheelFR;
	Wheel scriptWheelBL;
	Wheel scriptWheelBR;
Vector3 lastcheckpoint;
int check_point_count;
	
	/// <summary>
	/// Applied as a velocity change scaled by motorInput and deltaTime: full throttle in a 0.02 s
	/// step adds (0, 0.04, 0.04).
	/// </summary>
	public Vector3 forwardDirection = new Vector3(0,2,2);
	public float timer;
	public Vector2 timeoffset = new Vector2 (425f,160f);
	public bool frontWheelSteering = false;
	public bool rearWheelSteering = false;
	public bool frontWheelDrive = false;
	public bool rearWheelDrive = false;
	public float minSteeringAngle = 10.0f; // at highSpeed
	public float maxSteeringAngle = 30.0f; // at zero speed
	public float highSpeed = 30.0f;
public int gametime;
public float gametime1;
	public float motorMass = 1f;
	public float motorDrag;
	public float maxAcceleration;
	public float maxMotorSpeed;
	public float minTorque;
	public float maxTorque;
	public float temp1=30;
	public float temp2=30;
	public AudioClip terrainsound;
	public Vector3 centerOfMass; // set in editor
	public float steeringInput; // -1 ... +1
	public float motorInput; // -1 ... +1
	public float motorTorque; // in Nm
	public float motorAccel; // in m/s/s
	public float motorSpeed; // tangential speed at tire radius, in m/s
	public float steeringAngle; // in degrees

float tempmotorspeed;
public Texture2D[] indicator;
	bool startcounter=true;
public int doller1;
public int doller2;
Vector3 lastcheckpoint_collider;


	bool air ;
	float carair;
	public TrailRenderer follow;
	bool fail=true;
		int[] score = new int[5];
 public float carvelocity;
 float waitloop;
 float waitloop1;
	public int pos1;
	public int pos2;
	public int pos3;
	public int pos4;
				bool downkey;
				bool upkey;
				bool returnkey;
bool keyboardreset = true;
	int test;
	float controltimer;
	public float b;
	float resettimer;
	public bool carcontrol;
	public int carnumber = 1;
float audioup;
void Awake(){
}
bool booster = true;
float exptemp;
	public bool startgame;
	public bool displayinfo;
	public bool lockx = true;
	public bool collision = true;
	void Start() {
tempmotorspeed = motorSpeed;
PlayerPrefs.SetFloat("carcontrol",0);
PlayerPrefs.SetInt("displayinfo",1);
PlayerPrefs.SetFloat("carcontrol",0);
		rigidbody.centerOfMass = centerOfMass;
		// These zero raw quaternion components, which is not the same as zeroing Euler angles.
		Quaternion rot = rigidbody.rotation;
		rot.y=0;
		rigidbody.rotation = rot;
		rot = rigidbody.rotation;
		rot.z=0;
		rigidbody.rotation = rot;
		// Start relies on these child paths; a missing one leaves a null Transform and the
		// GetComponent call below fails.
		wheelFL = transform.Find("FrontWheel/wheelFL");
		wheelFR = transform.Find("FrontWheel/wheelFR");
		wheelBL = transform.Find("Backwheel/wheelBL");
		wheelBR = transform.Find("Backwheel/wheelBR");
		scriptWheelFL =  wheelFL.GetComponent<Wheel>();
		scriptWheelFR =  wheelFR.GetComponent<Wheel>();
		scriptWheelBL =  wheelBL.GetComponent<Wheel>();
		scriptWheelBR =  wheelBR.GetComponent<Wheel>();
		scriptWheelFL.car = this;
		scriptWheelFR.car = this;
		scriptWheelBL.car = this;
		scriptWheelBR.car = this;
		// The drive flags also decide which wheel pair receives motorSpeed each step.
		if (frontWheelDrive) scriptWheelFL.driven = scriptWheelFR.driven = true;
		if (rearWheelDrive) scriptWheelBL.driven = scriptWheelBR.driven = true;
	}
	void FixedUpdate() {
PlayerPrefs.SetInt("doller1",doller1);
PlayerPrefs.SetInt("doller2",doller2);
PlayerPrefs.SetFloat("CarMotorspeed",rigidbody.velocity.z);
if(PlayerPrefs.GetFloat("Startgame")!=0){carcontrol=false;}
// The joint's x motion is re-applied from lockx every step.
if(lockx){
ConfigurableJoint joint = GetComponent<ConfigurableJoint>();
joint.xMotion = ConfigurableJointMotion.Locked;
}
if(lockx==false){
ConfigurableJoint joint = GetComponent<ConfigurableJoint>();
joint.xMotion = ConfigurableJointMotion.Free;
}
audio.volume = PlayerPrefs.GetFloat("uni_mastervolume");

carvelocity=rigidbody.velocity.z;
		// These are the checkpoint keys CameraFollowing reads, here without its 150 offset.
		lastcheckpoint_collider.x=PlayerPrefs.GetFloat("uni_check_x");
		lastcheckpoint_collider.y=PlayerPrefs.GetFloat("uni_check_y");
		lastcheckpoint_collider.z=PlayerPrefs.GetFloat("uni_check_z");
if(PlayerPrefs.GetInt("Lockkey")!=0){
// Backspace resets the car to the checkpoint with zero speed and rotation. motorAccel 2000 is
// overwritten at the next motor update when a drive flag is set.
if(Input.GetKeyDown("backspace")&&carcontrol==false&&PlayerPrefs.GetFloat("PlayerStuck")==0){
			transform.position=lastcheckpoint_collider;
			rigidbody.Sleep();
			rigidbody.rotation = Quaternion.identity;
			PlayerPrefs.SetFloat("uni_Powerexposion",0);
			motorSpeed=0;
			motorAccel=2000f;
			}
// resettimer grows by 5 per second, so the stuck reset fires after about 3 s. PlayerStuck_camera
// is raised when the timer passes 14.9, so the camera's matching branch can move the camera to the
// checkpoint.
if(PlayerPrefs.GetFloat("PlayerStuck")==1){
if(resettimer>14.9f){PlayerPrefs.SetInt("PlayerStuck_camera",1);}
if(resettimer>15f){PlayerPrefs.SetFloat("PlayerStuck",0);
					transform.position=lastcheckpoint_collider;
			motorSpeed=0;
			motorAccel=2000f;
			rigidbody.Sleep();
			PlayerPrefs.SetFloat("uni_Powerexposion",0);
			rigidbody.rotation = Quaternion.identity;
			resettimer=0;
		}
resettimer += Time.deltaTime*10/2;}
if(Input.GetKeyDown("backspace")&&PlayerPrefs.GetFloat("checkpoint")==0&&carcontrol==false){
		Application.LoadLevel(Application.loadedLevelName);
		}
// This shares resettimer but adds 0.1 per step, so the reload comes after about 150 steps.
if(PlayerPrefs.GetFloat("reset")==1){
if(resettimer>15){PlayerPrefs.SetFloat("reset",0);
		Application.LoadLevel(Application.loadedLevelName);
		resettimer=0;}
		resettimer += 0.1f;
		}
}
	if(startgame || PlayerPrefs.GetInt("cameratocar")!=0){
// Input is read only if startcarcontrol is set and control is not scripted, whether by the field
// or the carcontrol key.
if(PlayerPrefs.GetInt("startcarcontrol")!=0 && carcontrol == false && PlayerPrefs.GetFloat("carcontrol") == 0){
PlayerPrefs.SetInt("startgamecounter1",1);
		motorInput = Input.GetAxis("Vertical");
		steeringInput = Input.GetAxis("Horizontal");

// PlayerPrefs button values override the axes, and back and down are applied last: backPressed
// with back 0.8 gives motorInput -0.8.
if(PlayerPrefs.GetInt("speedPressed")==1){motorInput = PlayerPrefs.GetFloat("speed");}
if(PlayerPrefs.GetInt("backPressed")==1){motorInput = -PlayerPrefs.GetFloat("back");}
if(PlayerPrefs.GetInt("upPressed")==1){steeringInput = PlayerPrefs.GetFloat("up");}
if(PlayerPrefs.GetInt("downPressed")==1){steeringInput = -PlayerPrefs.GetFloat("down");}
steeringAngle= PlayerPrefs.GetFloat("up");
	// keyboardreset makes this fire once: the first step with Vertical at 0.5 or more zeroes
	// steering.
	if(Input.GetAxis("Vertical") >= 0.5f && keyboardreset == true){steeringInput = 0;keyboardreset = false;}
}
else
{
		motorInput = 0;
		steeringInput = 0;
				
}
}
// The trail shows only at z speeds of 110 or more.
if(rigidbody.velocity.z>=110){follow.renderer.enabled = true;}else{follow.renderer.enabled = false;}			
if(steeringInput > 0.2f){rigidbody.maxAngularVelocity = 5;}
if(PlayerPrefs.GetFloat("carmotorspeed1")!=0){motorSpeed=0;}
		// Steering is a torque about local x. VelocityChange ignores mass, so input 1 in a 0.02 s
		// step adds 0.06 rad/s.
		rigidbody.AddRelativeTorque(new Vector3(3,0,0)*steeringInput*Time.deltaTime, ForceMode.VelocityChange);
		rigidbody.AddRelativeForce(forwardDirection*motorInput*Time.deltaTime, ForceMode.VelocityChange);
// Torque is interpolated from maxTorque at rest toward minTorque at maxMotorSpeed and scaled by
// the input size. The floor of 1 keeps the later divisions by motorTorque from using zero. For
// example, maxTorque 100, minTorque 20, half speed and input 1 give 60.
if (frontWheelDrive || rearWheelDrive) {
			// calc torque
			motorTorque = Mathf.Lerp(maxTorque, minTorque, motorSpeed/maxMotorSpeed) * Mathf.Abs(motorInput);
			// calc accel 
			if(motorTorque<1){motorTorque=1;}

			// Mathf.Lerp clamps its factor, so acceleration is 0 at or above maxMotorSpeed:
			// maxAcceleration 50 at three quarters of top speed gives 12.5.
			motorAccel = Mathf.Lerp(maxAcceleration, 0, Mathf.Abs(motorSpeed) / maxMotorSpeed);
			// calc speed
			motorSpeed += motorInput * motorAccel / motorMass * Time.fixedDeltaTime;
if(PlayerPrefs.GetInt("Lockkey")!=0){
// A boost needs a stored booster value of at least 1, Jump or Fire1 held and nonzero vertical
// input. It adds 30/motorTorque to motorSpeed, applies an explosion force centred on the car and
// drains 20 per second.
if(PlayerPrefs.GetFloat("uni_PowerBoosters")>=1){if(Input.GetButton("Jump") || Input.GetButton("Fire1")){if(Input.GetAxis("Vertical")!=0 ){
Addpower1(30f);
rigidbody.AddExplosionForce(50.0f, rigidbody.transform.position, 150f, 100);
float boosters = PlayerPrefs.GetFloat("uni_PowerBoosters");
boosters-=20f*Time.deltaTime;
PlayerPrefs.SetFloat("uni_PowerBoosters",boosters);
}
}}

	// A stored value of 7 drains at 6 per second and stops applying force after about 1 s.
	if(PlayerPrefs.GetFloat("uni_Powerexposion")>=1){
exptemp=PlayerPrefs.GetFloat("uni_Powerexposion");
rigidbody.AddExplosionForce(350.0f, rigidbody.transform.position, 150f, 100);
exptemp-=6f*Time.deltaTime;PlayerPrefs.SetFloat("uni_Powerexposion",exptemp);
		}
if(motorSpeed<-30f){motorSpeed=-30f;}
// && binds tighter than ||, so this is (boosters at most 1 and test 1) or neither button held.
// Then speeds of 130 or more empty the boosters and lose 5 per step.
if(PlayerPrefs.GetFloat("uni_PowerBoosters")<=1 && test == 1 ||((!Input.GetButton("Jump"))&& (!Input.GetButton("Fire1"))))
{
if(motorSpeed>=130){PlayerPrefs.SetFloat("uni_PowerBoosters",0);motorSpeed-=5f;}else{test = 2;}}
}
			if (frontWheelDrive) scriptWheelFL.speed = scriptWheelFR.speed = motorSpeed;
			if (rearWheelDrive) scriptWheelBL.speed = scriptWheelBR.speed = motorSpeed;
			// Drag removes motorDrag/motorTorque of the speed per second: drag 10, torque 60 and
			// speed 60 lose 0.2 in a 0.02 s step.
			motorSpeed += -motorSpeed*motorDrag/motorTorque * Time.fixedDeltaTime;
		}
// This rewrites carcontrol every step, replacing any value set by the trigger callback.
if(PlayerPrefs.GetFloat("carcontrol")!=0)
{carcontrol=true;motorSpeed=PlayerPrefs.GetFloat("carspeed");}else{carcontrol=false;}
PlayerPrefs.SetFloat("uni_carspeed",motorSpeed);
}
/// <summary>
/// The boost is divided by the torque: 30 with torque 60 adds 0.5.
/// </summary>
public void Addpower1(float force){

motorSpeed =motorSpeed+force/motorTorque;}

void OnCollisionEnter(Collision collision){
air = false;
if(collision.gameObject.tag == "finish"){PlayerPrefs.SetInt("comp",1);}
}
/// <summary>
/// Leaving contact marks the car airborne; OnCollisionStay clears these flags on every step of
/// contact.
/// </summary>
void OnCollisionExit(Collision other1){
collision =true;
audioup = 20;
carair=1;
}
/// <summary>
/// Entering a zone with an EndofControl component copies its endofcontrol value into carcontrol.
/// </summary>
void OnTriggerEnter(Collider other) {
EndofControl endZone = other.gameObject.GetComponent<EndofControl>(); 
if(endZone){
carcontrol = endZone.endofcontrol;
startcounter = false;}
}
void OnCollisionStay(Collision coll){
collision = false;
audioup = 0;
carair=0;
// While touching something, R resets rotation; contact normals are drawn as debug rays.
if(Input.GetKeyDown("r")){rigidbody.rotation = Quaternion.identity;}
foreach (ContactPoint contact in coll.contacts)
{
    Debug.DrawRay(contact.point, contact.normal, Color.white);
}
}

}
