/*
 * Animates a nitro flame by scaling this object. The x and z scales pulse between about 0.5 and
 * 0.7. The y scale jumps to 1.5 while boosting and shrinks back to 0 otherwise. Boosting needs
 * uni_PowerBoosters of at least 5 and Jump or Fire1 held; with forward input it also needs
 * uni_Powerexposion of at least 1.
 */
using UnityEngine;
using System.Collections;

public class carNitro : MonoBehaviour {
public Car car;
bool xvalue = true;
bool zvalue = true;
float factor = 0.1f;
float a =2.1f;
bool ones;
bool booster = true;

  void Start(){
   transform.localScale = new Vector3(transform.localScale.x, 0, transform.localScale.z);

transform.localScale = new Vector3(0.4f, transform.localScale.y, transform.localScale.z);
transform.localScale = new Vector3(transform.localScale.x, transform.localScale.y, 0.4f);
   audio.volume = PlayerPrefs.GetFloat("uni_mastervolume");
}

void Update(){

     // All flame animation and boosting run only while Lockkey is nonzero.
     if(PlayerPrefs.GetInt("Lockkey") != 0){
   // Each frame, x steps up by 0.1 until it reaches 0.7, then down until 0.5, with xvalue flipping
   // at each end; z does the same using zvalue.
   if(transform.localScale.x <= 0.7f && xvalue == true){
transform.localScale = new Vector3(transform.localScale.x + factor, transform.localScale.y, transform.localScale.z);

    
     if(transform.localScale.x >= 0.7f)
     xvalue = false;
          }

 if(transform.localScale.x >= 0.5f && xvalue == false){
transform.localScale = new Vector3(transform.localScale.x - factor, transform.localScale.y, transform.localScale.z);
    
     if(transform.localScale.x <= 0.5f)
     xvalue = true;
          }








if(transform.localScale.z <= 0.7f && zvalue == true){
transform.localScale = new Vector3(transform.localScale.x, transform.localScale.y, transform.localScale.z + factor);

    
     if(transform.localScale.z >= 0.7f)
     zvalue = false;
          }

 if(transform.localScale.z >= 0.5f && zvalue == false){
transform.localScale = new Vector3(transform.localScale.x, transform.localScale.y, transform.localScale.z - factor);
    
     if(transform.localScale.z <= 0.5f)
     zvalue = true;
          }




// booster is true when there is no forward input, which lets the boost run without the
// uni_Powerexposion check.
if(Input.GetAxis("Vertical") > 0)
booster = false;
else
booster = true; 

bool boosting = PlayerPrefs.GetFloat("uni_PowerBoosters") >= 5 && (Input.GetButton("Jump") || Input.GetButton("Fire1"));

if(booster == true && boosting){
StartCoroutine(playsound());
 transform.localScale = new Vector3(transform.localScale.x, 1.5f, transform.localScale.z);
 }

 else if(boosting && PlayerPrefs.GetFloat("uni_Powerexposion") >= 1){
StartCoroutine(playsound());
 transform.localScale = new Vector3(transform.localScale.x, 1.5f, transform.localScale.z);
   }

else{
ones = false;
a =2.1f;
 if(transform.localScale.y != 0)
 transform.localScale = new Vector3(transform.localScale.x, transform.localScale.y - 0.2f, transform.localScale.z);
  if(transform.localScale.y <= 0)
  transform.localScale = new Vector3(transform.localScale.x, 0, transform.localScale.z);

}


  
}

}

/// <summary>
/// Plays the clip only when a is at least 2 and ones is false, so it sounds once per boost until
/// the else branch resets them.
/// </summary>
IEnumerator playsound ()
{
if(a >= 2 && ones == false)
{
ones = true;
audio.Play();
a = 0;
yield return new WaitForSeconds (1);
}
a = a + 2 * Time.deltaTime ;
}

}
