/*
 * On the first entry of a carbody object, this sets create on each linked instantiateobject, whose
 * Update then spawns its object. Later entries do nothing.
 */
using System;
using UnityEngine;

[Serializable]
public class createobject : MonoBehaviour
{
	public instantiateobject[] loadobject;
	[NonSerialized]
	private int i;
	[NonSerialized]
	private int j;
	[NonSerialized]
	private bool ones = true;

	public virtual void OnTriggerEnter(Collider other)
	{
		carbody carbody1 = other.gameObject.GetComponent<carbody>();
		if (carbody1 && ones)
		{
			for (j = 0; j < loadobject?.Length; j++)
			{
				loadobject[j].create = true;
			}
			ones = false;
		}
	}

	public virtual void Main()
	{
	}
}
