/*
 * Spins this object about its Y axis at 45 degrees per second.
 */
using System;
using UnityEngine;

[Serializable]
public class Object_Animation : MonoBehaviour
{
	public virtual void Update()
	{
		transform.Rotate(0, 45 * Time.deltaTime, 0);
	}

	public virtual void Main()
	{
	}
}
