/*
 * Once create is set, the next Update spawns one copy of the assigned object at this transform's
 * position and rotation, and never spawns again.
 */
using System;
using UnityEngine;

[Serializable]
public class instantiateobject : MonoBehaviour
{
	public bool create;
	public GameObject @object;
	[NonSerialized]
	private bool ones = true;

	public virtual void Update()
	{
		if (create && ones)
		{
			Instantiate(@object, transform.position, transform.rotation);
			ones = false;
		}
	}

	public virtual void Main()
	{
	}
}
