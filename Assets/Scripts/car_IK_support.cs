/*
 * Each LateUpdate, places this transform at whichever of sam1 to sam4 matches selectWheels 1 to 4,
 * plus samRel1 in world axes; other values leave it where it is.
 */
using UnityEngine;

 public class car_IK_support : MonoBehaviour {

 public     Transform sam1;
 public     Transform sam2;
 public     Transform sam3;
  public     Transform sam4;
 
public Vector3 samRel1;
 
 void  LateUpdate (){


   if(PlayerPrefs.GetFloat("selectWheels") == 1)   
    transform.position = sam1.position +  samRel1;
    
     if(PlayerPrefs.GetFloat("selectWheels") == 2)     
    transform.position = sam2.position +  samRel1;
    
     if(PlayerPrefs.GetFloat("selectWheels") == 3)
    transform.position = sam3.position +  samRel1;
    
     if(PlayerPrefs.GetFloat("selectWheels") == 4)     
    transform.position = sam4.position +  samRel1;
}



}
