/*
 * Each LateUpdate, moves this transform to whichever of the four follow transforms matches
 * selectWheels 1 to 4, offset by followRel in that transform's local axes; any other value leaves
 * the position unchanged. If lookAt is set, it then aims at it using lookAt's up vector and adds
 * lookRel to the resulting local Euler angles.
 */
using UnityEngine;

 public class car_IK_rim : MonoBehaviour {
 public Transform lookAt;
 public Vector3 lookRel;
 public     Transform follow;
 public     Transform follow1;
 public     Transform follow2;
 public     Transform follow3;
 public     Vector3 followRel;
 
 void  LateUpdate (){

     if(PlayerPrefs.GetFloat("selectWheels") == 1)   
     transform.position = follow.position + follow.TransformDirection( followRel );
     
     if(PlayerPrefs.GetFloat("selectWheels") == 2)     
     transform.position = follow1.position + follow1.TransformDirection( followRel );
     
     if(PlayerPrefs.GetFloat("selectWheels") == 3)     
     transform.position = follow2.position + follow2.TransformDirection( followRel );
     
     if(PlayerPrefs.GetFloat("selectWheels") == 4)     
     transform.position = follow3.position + follow3.TransformDirection( followRel );
     
     if( lookAt ) {
        transform.LookAt( lookAt.position, lookAt.up);
        transform.localEulerAngles = transform.localEulerAngles + lookRel;
    }
}
}
