/*
 * Turns this object to face target after the frame's other updates, easing toward it or snapping
 * with LookAt, and does nothing while target is unset.
 */
using System;
using UnityEngine;

[Serializable]
public class SmoothLookAt : MonoBehaviour
{
	public Transform target;
	public float damping;
	public bool smooth;
	public SmoothLookAt()
	{
		this.damping = 6.0f;
		this.smooth = true;
	}
	public virtual void LateUpdate()
	{
		if (this.target)
		{
			if (this.smooth)
			{
				Quaternion rotation = Quaternion.LookRotation(this.target.position - this.transform.position);
				// Slerp factor deltaTime*damping: at 60 fps with damping 6 it covers a tenth of
				// the remaining angle each frame.
				this.transform.rotation = Quaternion.Slerp(this.transform.rotation, rotation, Time.deltaTime * this.damping);
				return;
			}
			this.transform.LookAt(this.target);
		}
	}
	public virtual void Start()
	{
		if (this.GetComponent<Rigidbody>())
		{
			// Freezing rotation keeps the physics simulation from changing the body's rotation.
			this.GetComponent<Rigidbody>().freezeRotation = true;
		}
	}
}
