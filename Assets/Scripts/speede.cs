/*
 * Keeps this object facing the main camera and sets its audio volume to the stored master volume
 * minus 0.7, so a master volume of 1 gives 0.3. OnGUI draws one of three textures at a fixed
 * screen spot while that texture's flag is set, and clears the flag once its timer passes 10.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class speede : MonoBehaviour
{
	public Car car;
	public Texture2D[] tex;
	public AudioClip win;
	[NonSerialized]
	private float a = 3f;
	[NonSerialized]
	private float b = 2f;
	[NonSerialized]
	private bool ones;
	[NonSerialized]
	private int filp;
	[NonSerialized]
	private bool doller30;
	public float doller30a;
	[NonSerialized]
	private bool doller75;
	public float doller75a;
	[NonSerialized]
	private bool doller100;
	public float doller100a;

	public virtual void Update()
	{
		audio.volume = PlayerPrefs.GetFloat("uni_mastervolume") - 0.7f;
		transform.LookAt(Camera.main.transform);
	}

	public virtual void OnGUI()
	{
		if (doller30)
		{
			GUI.Label(new Rect(529, 147, 200, 200), tex[2]);
			// The timer grows by 2 per second, so the label shows for about 5 seconds before the
			// check below resets it.
			doller30a = doller30a + 2f * Time.deltaTime;
		}
		if (doller30a > 10f)
		{
			doller30a = 0;
			doller30 = false;
		}
		if (doller75)
		{
			GUI.Label(new Rect(529, 147, 200, 200), tex[3]);
			doller75a = doller75a + 2f * Time.deltaTime;
		}
		if (doller75a > 10f)
		{
			doller75a = 0;
			doller75 = false;
		}
		if (doller100)
		{
			GUI.Label(new Rect(529, 147, 200, 200), tex[4]);
			doller100a = doller100a + 2f * Time.deltaTime;
		}
		if (doller100a > 10f)
		{
			doller100a = 0;
			doller100 = false;
		}
	}

	public virtual IEnumerator playsound()
	{
		// b starts at 2 and ones is never cleared, so only the first call plays the sound. Later
		// calls only add to b.
		if (b >= 2f && !ones)
		{
			ones = true;
			audio.Play();
			b = 0;
			yield return new WaitForSeconds(1);
		}
		b = b + 2 * Time.deltaTime;
	}

	public virtual void Main()
	{
	}
}
