/*
 * Scrolls the main texture by setting its offset each frame to elapsed time times each axis speed.
 */
using System;
using UnityEngine;

[Serializable]
public class ScrollUV : MonoBehaviour
{
	public float scrollSpeed_X = 0.5f;
	public float scrollSpeed_Y = 0.5f;

	public virtual void Update()
	{
		renderer.material.mainTextureOffset = new Vector2(Time.time * scrollSpeed_X, Time.time * scrollSpeed_Y);
	}

	public virtual void Main()
	{
	}
}
