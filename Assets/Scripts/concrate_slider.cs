/*
 * An empty component: Start and Main do nothing.
 */
using System;
using UnityEngine;

[Serializable]
public class concrate_slider : MonoBehaviour
{
	public virtual void Start()
	{
	}

	public virtual void Main()
	{
	}
}
