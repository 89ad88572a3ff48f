/*
 * Plays the engine-start sound while a trigger is occupied and motor input is between 0.1 and 0.2,
 * at master volume minus 0.5. soundtimer gates replays. Leaving that range resets the timer to
 * 3.1, so the next press in range plays at once.
 */
using UnityEngine;
using System.Collections;
public class Car_engine_start : MonoBehaviour {
public Car car;
bool soundblocked=true;
bool ones = true;
float soundtimer = 3f;

void OnTriggerStay(Collider other) { 
if(car.motorInput >= 0.1f && car.motorInput <= 0.2f)
{
soundblocked = false;
StartCoroutine(playsound());
}
else
{soundtimer=3.1f;soundblocked = true;}
}
public IEnumerator playsound()
{
audio.volume = PlayerPrefs.GetFloat("uni_mastervolume")-0.5f;
if(soundblocked==false)
{
if(soundtimer>=3f){soundblocked = true;
audio.Play();
soundtimer=0;
yield return new WaitForSeconds(1);
}
soundtimer += 2*Time.deltaTime;
}
}
}
