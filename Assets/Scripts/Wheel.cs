using UnityEngine;

 public class Wheel : MonoBehaviour {
    //variables

    //modifiable spring variables
    //spring strength please mind that it handles stiff springs bad
    public float mass      = 1f;           //mass of the wheel (and everithing attached to it)
    public float wheelRadius;          //radius of the wheel used to calculate rotation speeds
    public float suspensionRange;      //maximum wheel drop
    public float suspensionForce;      //suspension force
    public float suspensionDamp;       //suspension dampening


    //modifiable friction variables
    public float compressionFrictionFactor;    //formerly not present variable to deal with compression breaking
    public GameObject slip;      
    public GameObject smookk;       
    public GameObject sand;       
    public float sidewaysFriction;      //formerly T1
    public float sidewaysDamp;      //formerly T2
    public float sidewaysSlipVelocity;       //formerly v0
    public float sidewaysSlipForce;       //formerly F0
    public float sidewaysSlipFriction;      //formerly toro

    public float sidewaysStiffnessFactor;       //formerly K
    public float forwardFriction;      //formerly T1
    public float forwardSlipVelocity;       //formerly v0
    public float forwardSlipForce;       //formerly F0
    public float forwardSlipFriction;      //formerly toro

    public float forwardStiffnessFactor;       //formerly K
    public float frictionSmoothing = 1;

    //private variables
    private RaycastHit hit;                     //information about floor contact
    private Rigidbody parent;                   //the parent of the wheel, it is identified by root.
    private Transform graphic;                   //graphic wheel mesh   
    private float wheelCircumference;           //circumference of the wheel, used to calculate rotation speeds
    //these 3 are used as a substitute for stationary friction vars
    private float usedSideFriction;      
    private float usedForwardFriction;
    private float sideSlip;                
    public    float forwardSlip;
    Quaternion rot;
    public Car car;

    //internal (in-script) modifiable
    public bool driven = false;

    public float speed;
    public bool brake;
    public bool skidbrake;
    float waitcall1;
    float waitcall2;
    float waitcall3;
    public bool carwheelrot;
    
/// <summary>
/// The child chosen must match the wheel set kept by the DestoryMe scripts; any value other than 1
/// to 3 uses Graphic3.
/// </summary>
void Start () {

if(PlayerPrefs.GetFloat("selectWheels") == 1)
    graphic = transform.FindChild("Graphic");
    else if(PlayerPrefs.GetFloat("selectWheels") == 2)
        graphic = transform.FindChild("Graphic1");
    else if(PlayerPrefs.GetFloat("selectWheels") == 3)
        graphic = transform.FindChild("Graphic2");
        else if(PlayerPrefs.GetFloat("selectWheels") == 4)
        graphic = transform.FindChild("Graphic3");
        else
        graphic = transform.FindChild("Graphic3");
        
        
}

void FixedUpdate ()                                                                  //main loop of the wheel
{
    Vector3 down = transform.TransformDirection(Vector3.down);                       //downwards normal adjusted for gravity?
    //if the raycast touches stuff
    if (Physics.Raycast(transform.position, down, out hit, suspensionRange + wheelRadius) && hit.collider.transform.root != transform.root)
    {
        Vector3 wheelVelocity = parent.GetPointVelocity(hit.point);                  //prepares local velocity calculations
        //apply spring forces
        //vertical spring force, great for suspension, but horrible as a boost force
        float wheelSpring = (hit.distance / (suspensionRange + wheelRadius));        //researched it myself, should give the spring extension

        wheelSpring = (wheelSpring * (-1)) + 1;                                      //inverts the extension result so we get a nice boost force

    //hit.distance is how far the wheel is from the ground, it is used, becouse the distance lowers as the suspension goes up and vica verca

        Vector3 localVel = -down * wheelSpring * suspensionForce;                    //calculates the vertical spring component and adds it to a single spring force 
       Vector3 localSide = transform.InverseTransformDirection(wheelVelocity);
        
        // Only the local vertical velocity is kept, so this damping opposes bounce alone.
        localSide.z = localSide.x = 0;
        Vector3 damping = transform.TransformDirection(localSide) * -suspensionDamp; //applies suspension dampening as a velocity dependand force

    //side wheel friction calculations part 1 started
    float absoluteSpeed = transform.InverseTransformDirection(wheelVelocity).z - speed;  //this turns into slip or slide, it's good to have it as the ground doesnt have to be the road
        // Friction blends toward forwardSlipFriction as slip squared grows; slip of 1 or more
        // gives the full slip value, as Lerp clamps t.
        float newForwardFriction = Mathf.Lerp(forwardFriction, forwardSlipFriction,       
                                              forwardSlip * forwardSlip);            //should receive a friction modifier ()

        // With compressionFrictionFactor at 1, friction scales fully with compression, so a barely
        // touching wheel grips almost nothing.
        newForwardFriction = Mathf.Lerp(newForwardFriction, (newForwardFriction * wheelSpring * 1),
                                            compressionFrictionFactor);             //new friction modifier

// With frictionSmoothing 1 and a 0.02 step, friction moves 2% toward the target each step; 0 or
// less applies it at once.
if(frictionSmoothing > 0)                                                         //causes changes from X into Y to be of a gradual nature during action, in this case Y is wheelSpring
            usedForwardFriction = Mathf.Lerp(usedForwardFriction,newForwardFriction, Time.fixedDeltaTime/frictionSmoothing);
        else
            usedForwardFriction = newForwardFriction;

        Vector3 friction = transform.TransformDirection(new Vector3(0,0, -absoluteSpeed)) *
            usedForwardFriction;                                                     //applies friction force
   
        // Stiffness 0 takes slip from force over slipForce, 1 from speed over slipVelocity; both
        // divisors must be nonzero.
        forwardSlip = Mathf.Lerp(friction.magnitude/forwardSlipForce,
                                 absoluteSpeed/forwardSlipVelocity,
                                 forwardStiffnessFactor);                            //progression/slipping value calculation

    //side wheel friction calculations part 2 started
float xSpeed = transform.InverseTransformDirection(wheelVelocity).x;                 //calculates velocity of the wheel
       float newSideFriction = Mathf.Lerp(sidewaysFriction, sidewaysSlipFriction,        
                                           sideSlip * sideSlip);                       //should receive a friction modifier

        newSideFriction = Mathf.Lerp(newSideFriction, (newSideFriction * wheelSpring * 1), 
                                            compressionFrictionFactor);             //should receive an enhanced friction modifier

if(frictionSmoothing > 0)                                                           //causes changes from X into Y to be of a gradual nature during action
usedSideFriction = Mathf.Lerp(usedSideFriction ,newSideFriction, Time.fixedDeltaTime/frictionSmoothing);    //changes into X and Y, where X is currentsideFriction and Y is newsideFriction
        else
            usedSideFriction = newSideFriction;

        Vector3 sideFriction = transform.TransformDirection(new Vector3(-xSpeed, 0 , 0))
            * usedSideFriction;                                                      //applies sideways friction
        // Same blend as forward slip, using the sideways settings.
        sideSlip = Mathf.Lerp(sideFriction.magnitude/sidewaysSlipForce,
                                 xSpeed/sidewaysSlipVelocity,
                                 sidewaysStiffnessFactor);                           //should contain values regarding slipping/wheel speed and general forces thanks to usedSideFriction

        // Now only the local x velocity is kept, adding sideways damping to the vertical damping.
        localSide = transform.InverseTransformDirection(wheelVelocity);
        localSide.z = localSide.y = 0; 
        damping += transform.TransformDirection(localSide) * -sidewaysDamp;         //applies sideways damping

    //final force calculation and force application
        parent.AddForceAtPosition(localVel + damping + friction + sideFriction, hit.point);
            //apparently this applies all forces
        //driving force application, if applicable

        if(driven)
            car.Addpower1(Time.fixedDeltaTime * absoluteSpeed * usedForwardFriction);
        else
            speed += absoluteSpeed;

    //wheel movement
        graphic.position = transform.position + down * (hit.distance - wheelRadius);    //applies vertical wheel movement
}
else
    graphic.position = transform.position + down * suspensionRange;      //shifts the wheels graphics down if the wheel isnt touching the ground

    // wheelCircumference is set only in Main; if it stays 0 the rotation divides by zero.
    graphic.transform.Rotate((360*(speed/wheelCircumference))*Time.fixedDeltaTime,0,0);   //used to rotate graphics, i use speed becouse it's set even if not touching ground,

if(carwheelrot == true)
if(Input.GetAxis("Vertical") != 0 || Input.GetAxis("Enter") != 0){
    graphic.transform.Rotate((360*(-10/wheelCircumference))*Time.fixedDeltaTime * 20,0,0);   //used to rotate graphics, i use speed becouse it's set even if not touching ground,
call1();
}

// When the ray missed, hit keeps the last contact, so effects spawn at the old point and normal.
rot = Quaternion.FromToRotation(Vector3.up, hit.normal);
// Smoke and slip effects spawn only when forward slip exceeds 2 in magnitude and Terrain is
// nonzero.
if(!(Mathf.Abs(forwardSlip) <= 2) && PlayerPrefs.GetInt("Terrain") != 0) 
waitcall();
}


void waitcall()
{     
// Timers advance at 2 per second: smoke about every 0.15 s and slip marks about every 0.095 s.
waitcall1 = waitcall1 + 2f * Time.deltaTime ;
waitcall2 = waitcall2 + 2f * Time.deltaTime ;
        if(waitcall1 > 0.3f)
         {
waitcall1 = 0;
Instantiate(smookk, hit.point, rot);
          }
          
              if(waitcall2 > 0.19f)
         {
waitcall2 = 0;
          Vector3 pos1 = hit.point;
          // Slip marks spawn half a unit above the contact point.
          pos1.y += 0.5f;
            pos1.x += 0;
Instantiate(slip, pos1, rot);
          }
}

void call1()
{
// Sand spawns roughly every 0.15 s while throttle or Enter is held.
waitcall3 = waitcall3 + 2f * Time.deltaTime ;
        if(waitcall3 > 0.3f)
         {
waitcall3 = 0;
Instantiate(sand, hit.point, rot);
          }

}

void OnDrawGizmos()  //wheel debug visualization
{
    Gizmos.color = Color.yellow;                                                                      //a line downwards, notifying where the wheels supposed to touch is
    Gizmos.DrawRay(transform.position, transform.TransformDirection(Vector3.up)*-wheelRadius);
}

void Main () {
    // The car's rigidbody is taken from the root transform, so this wheel must sit under a root
    // that has one.
    parent = transform.root.rigidbody;
wheelCircumference = wheelRadius*3.14159f*2;
}
}
