/*
 * When an object with a carbody component enters the trigger, this saves the trigger's position in
 * PlayerPrefs as a checkpoint, sets the checkpoint flag and destroys each listed object.
 */
using System;
using UnityEngine;

[Serializable]
public class CheckpointReset : MonoBehaviour
{
	[NonSerialized]
	private object temppos;
	public GameObject[] deleteobject;

	public virtual void OnTriggerEnter(Collider other)
	{
		carbody carbody1 = other.gameObject.GetComponent<carbody>();
		if (carbody1)
		{
			PlayerPrefs.SetFloat("uni_check_x", transform.position.x);
			PlayerPrefs.SetFloat("uni_check_y", transform.position.y);
			// z is written only when it exceeds the stored value, so it never decreases.
			if (!(PlayerPrefs.GetFloat("uni_check_z") >= transform.position.z))
				PlayerPrefs.SetFloat("uni_check_z", transform.position.z);
			PlayerPrefs.SetFloat("checkpoint", 1);
			int i;
			for (i = 0; i < deleteobject?.Length; i++)
			{
				Destroy(deleteobject[i]);
			}
		}
	}

	public virtual void Main()
	{
	}
}
