/*
 * Pins this object to the car body's x and y and temp units further along z: temp 60 with the body
 * at z 100 gives 160. It plays its animation once per request flag.
 */
using UnityEngine;

public class CameraTarget : MonoBehaviour {
public float temp=60f;
public Transform temp1;
public bool cameratargeranimation;

	void Start () {
	temp1 = GameObject.Find("main_car_1(Clone)/Body").transform;
	
}

void Update () {
if(cameratargeranimation){cameratargeranimation=false;
animation.Play("cameratargetanimation");
}
	Vector3 pos = transform.position;
	pos.x = temp1.transform.position.x;
	pos.y = temp1.transform.position.y;
	pos.z = temp1.transform.position.z+temp;
	transform.position = pos;

}
}
