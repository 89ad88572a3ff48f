/*
 * Sets this object's audio volume to the stored master volume at Start.
 */
using UnityEngine;

 public class Enginesound_Main : MonoBehaviour {

void Start(){
audio.volume = PlayerPrefs.GetFloat("uni_mastervolume");
}

       
    }
