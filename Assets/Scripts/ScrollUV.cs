using System;
using UnityEngine;

[Serializable]
public class ScrollUV : MonoBehaviour
{
	public float scrollSpeed_X = 0.5f;
	public float scrollSpeed_Y = 0.5f;

	public virtual void Update()
	{
		float num;
		float num2;
		// Offset comes from total time, not summed per frame: speed 0.5 at 10 s gives 5.
		num = Time.time * scrollSpeed_X;
		num2 = Time.time * scrollSpeed_Y;
		renderer.material.mainTextureOffset = new Vector2(num, num2);
	}

	public virtual void Main()
	{
	}
}
