/*
 * Runs a timed start countdown: once star is set, it steps through four textures on this object's
 * material, playing a clip and resetting the object's scale at each step while shrinking it every
 * tick. The flags number1 to number4 act as a one-hot step pointer and a as the timer. The last
 * step sets the startcarcontrol and displayinfo PlayerPrefs to 1, and one interval later the
 * object destroys itself.
 */
using System;
using UnityEngine;

[Serializable]
public class Countdown : MonoBehaviour
{
	public bool star;
	public float a;
	public float tim;
	public float factor;
	public bool number1;
	public bool number2;
	public bool number3;
	public bool number4;
	public Vector3 sc;
	public Texture2D[] countdown;
	public AudioClip sound123;
	public AudioClip soundgo;
	public AudioClip gogo;
	/// <summary>
	/// All four flags start true, but only the first check reads number1, so the first step fires
	/// and then leaves number2 alone set.
	/// </summary>
	public Countdown()
	{
		this.factor = 0.01f;
		this.number1 = true;
		this.number2 = true;
		this.number3 = true;
		this.number4 = true;
		// Scale that each step jumps back to before @object shrinks it again.
		this.sc = new Vector3(1.5f, 1.5f, 1.5f);
		// With a growing by 2 per second, a tim of 2 gives about one second between steps.
		this.tim = 2.0f;
	}
	public virtual void Start()
	{
		// Cleared at start so that the final step's 1 marks the end of the countdown.
		PlayerPrefs.SetInt ("startcarcontrol", 0);
		// Index 4 is the texture shown before star is set, so the array needs at least five
		// entries.
		this.renderer.material.SetTexture ("_MainTex", this.countdown[4]);
	}
	public virtual void FixedUpdate()
	{
		if (this.star)
		{
			@object();
			// Inside FixedUpdate, Time.deltaTime gives the fixed step, so a gains 2 per simulated
			// second.
			this.a = this.a + 2 * Time.deltaTime;
			if (this.a > this.tim & this.number1)
			{
				AudioSource.PlayClipAtPoint(this.sound123, this.transform.position, PlayerPrefs.GetFloat("uni_mastervolume"));
				scaleobject();
				this.a = 0.0f;
				this.number1 = false;
				this.number2 = true;
				this.number3 = false;
				this.number4 = false;
				this.renderer.material.SetTexture("_MainTex", this.countdown[0]);
			}
			// Each step resets a to 0, so at most one step fires per tick and the later checks see
			// a below tim.
			if (this.a > this.tim)
			{
				if (this.number2)
				{
					AudioSource.PlayClipAtPoint(this.sound123, this.transform.position, PlayerPrefs.GetFloat("uni_mastervolume"));
					scaleobject();
					this.a = 0.0f;
					this.number1 = false;
					this.number2 = false;
					this.number3 = true;
					this.number4 = false;
					this.renderer.material.SetTexture("_MainTex", this.countdown[1]);
				}
				this.transform.localScale -= Vector3.one * Time.deltaTime;
			}
			if (this.a > this.tim)
			{
				if (this.number3)
				{
					AudioSource.PlayClipAtPoint(this.sound123, this.transform.position, PlayerPrefs.GetFloat("uni_mastervolume"));
					scaleobject();
					this.a = 0.0f;
					this.number1 = false;
					this.number2 = false;
					this.number3 = false;
					this.number4 = true;
					this.renderer.material.SetTexture("_MainTex", this.countdown[2]);
				}
				this.transform.localScale -= Vector3.one * Time.deltaTime;
			}
			if (this.a > this.tim & this.number4)
			{
				AudioSource.PlayClipAtPoint(this.soundgo, this.transform.position, PlayerPrefs.GetFloat("uni_mastervolume"));
				AudioSource.PlayClipAtPoint(this.gogo, this.transform.position, PlayerPrefs.GetFloat("uni_mastervolume"));
				scaleobject();
				this.a = 0.0f;
				this.number4 = false;
				PlayerPrefs.SetInt ("startcarcontrol", 1);
				this.renderer.material.SetTexture("_MainTex", this.countdown[3]);
				PlayerPrefs.SetInt ("displayinfo", 1);
			}
			// After the last step all flags are false, so when a next passes tim the blocks above
			// only shrink the scale and the object is destroyed.
			if (this.a > this.tim)
			{
				Destroy(this.gameObject);
			}
		}
	}
	public virtual void scaleobject()
	{
		this.transform.localScale = this.sc;
	}
	public virtual void @object()
	{
		// Shrinks 1 unit per second on each axis until x is at most 0.5, e.g. from 1.5 in about
		// one second.
		if (this.transform.localScale.x > 0.5f)
		{
			this.transform.localScale -= Vector3.one * Time.deltaTime;
		}
	}
}
