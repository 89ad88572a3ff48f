/*
 * When a carbody object enters, this sets PlayerStuck if a checkpoint has been stored and sets
 * reset otherwise.
 */
using System;
using UnityEngine;

[Serializable]
public class CheckpointStuckTrigger : MonoBehaviour
{
	public virtual void OnTriggerEnter(Collider other)
	{
		carbody carbody1 = other.gameObject.GetComponent<carbody>();
		if (carbody1)
		{
			if (PlayerPrefs.GetFloat("checkpoint") == 1)
				PlayerPrefs.SetFloat("PlayerStuck", 1);
			else
				PlayerPrefs.SetFloat("reset", 1);
		}
	}

	public virtual void Main()
	{
	}
}
