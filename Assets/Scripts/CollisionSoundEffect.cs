/*
 * Exposes an audio clip in the inspector; Start does nothing.
 */
using UnityEngine;

public class CollisionSoundEffect : MonoBehaviour 
{
  public AudioClip audioClip;

  void Start () 
  {
  
  }
}
