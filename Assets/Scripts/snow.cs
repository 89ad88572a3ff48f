/*
 * Copies display onto the renderer's enabled state every frame.
 */
using System;
using UnityEngine;

[Serializable]
public class snow : MonoBehaviour
{
	public bool display = true;

	public virtual void Update()
	{
		renderer.enabled = display;
	}

	public virtual void Main()
	{
	}
}
