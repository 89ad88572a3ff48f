/*
 * Drives the car's engine audio every physics step. Pitch follows motor speed plus a terrain
 * offset. Volume follows throttle within a band under the master volume. Touching a trigger lowers
 * the pitch, which recovers after the car leaves it. After leaving, the script also follows the
 * body's X rotation through quarter turns.
 */
using UnityEngine;
using System.Collections;

 public class EngineSound : MonoBehaviour {
 public Car car;
public float a;
public float audioup;

public bool terrain;
bool terrainexit;
bool terrainexit1;
bool half1;
bool half2;
bool half3;
bool half4 ;


public EngineSound()
{

terrain = true;
}

  void FixedUpdate (){
        float baseSpeed = 90f;
        // With audioup 0, a motorSpeed of 90 gives pitch 1 and 180 gives 2; a motorSpeed of 0 with
        // audioup -10 gives about -0.11, which is clamped up to 0.5.
        float pitch = Mathf.Clamp(1f + (car.motorSpeed+ audioup - baseSpeed) / baseSpeed, 0.5f, 2f);
        audio.pitch = pitch;

if(Input.GetAxis("Vertical") == 0 && audio.volume >= 0.5f){
audio.volume =  audio.volume - 0.0001f;
}

     if(car.motorInput == 0){
        audio.volume =  audio.volume - 0.05f;
     }


     if(car.motorInput != 0){
        audio.volume =  1;
     }

    // These two clamps run after the input-based changes: throttle plays at master volume, and
    // without it the volume fades to master minus 0.4.
    if(audio.volume > PlayerPrefs.GetFloat("uni_mastervolume")){
    audio.volume = PlayerPrefs.GetFloat("uni_mastervolume");
    }

    if(audio.volume < PlayerPrefs.GetFloat("uni_mastervolume")-0.4f){
    audio.volume = PlayerPrefs.GetFloat("uni_mastervolume")-0.4f;
    }

// half4 stays true for only one step: it is set below and cleared at the start of the next step.
if(half4 == true)
half4 = false;

// After a trigger exit, audioup rises by 2 each step, so from -10 it reaches its cap of 20 in 15
// steps.
if(terrainexit == true)
audioup = audioup + 2;
     
if(audioup >= 20){
terrainexit = false;
audioup = 20;
}     

if (terrainexit1 == true)
{

    if (!(transform.eulerAngles.x < 0))
        if (transform.eulerAngles.x < 90)
            half1 = true;

    if (!(transform.eulerAngles.x < 90) && half1 == true)
        if (transform.eulerAngles.x < 180)
        {
            half2 = true;
            half3 = false;
            half1 = false;
        }

    if (!(transform.eulerAngles.x < 180) && half2 == true)
        if (transform.eulerAngles.x < 270)
        {
            half3 = true;
            half1 = false;
            half2 = false;
        }



    if (!(transform.eulerAngles.x < 270) && half3 == true)
    {
        half4 = true;
        half2 = false;
        half1 = false;
        half3 = false;
    }

}


// A new coroutine starts every step. Each call adds 2*deltaTime to a, so with a 0.02 s step the
// clip restarts roughly every 2 seconds.
StartCoroutine(playsound());
}

void OnTriggerStay(Collider other){
if(car.motorInput >= 20 && car.motorInput <= 50)
audioup = -5;
else
audioup =  -10;

terrainexit = false;
terrainexit1 = false;
half4 = false;


     }

 void OnTriggerExit(Collider other){
terrainexit = true;
terrainexit1 = true;

}



IEnumerator playsound ()
{
if(a >= 4){
audio.Play();
a = 0;
yield return new WaitForSeconds (1);
}
a = a + 2 * Time.deltaTime ;
}

}
