using UnityEngine;
using System.Collections;

public class Car_engine_tyer_Sound : MonoBehaviour {
	public Car car;
	bool soundblocked;
	float timer;
	float soundtimer = 3f;
	public GameObject smookk;
	void Start () {
	timer = 0;
	audio.volume = PlayerPrefs.GetFloat("uni_mastervolume");
}

/// <summary>
/// Touching a CollisionSoundEffect spawns dust; soundtimer reset to 3 lets the sound play at once.
/// </summary>
void OnTriggerEnter(Collider other) {
CollisionSoundEffect soundEffect = other.gameObject.GetComponent<CollisionSoundEffect>();
if(soundEffect){Instantiate(smookk, transform.position, transform.rotation);
}
soundtimer = 3f;
StartCoroutine(playsound());
}
void OnTriggerStay(Collider other) { 
	timer += 2*Time.deltaTime;}
/// <summary>
/// soundblocked clears only after contact lasting more than 0.05 of timer, so brief touches do not
/// re-arm the sound.
/// </summary>
void OnTriggerExit(Collider other) {
	if(timer > 0.05f){
		soundblocked = false;timer = 0;
	}
}
/// <summary>
/// Plays only when re-armed, then blocks replays until soundtimer builds back to 3.
/// </summary>
public IEnumerator playsound()
{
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
