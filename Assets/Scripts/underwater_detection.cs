using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class underwater_detection : MonoBehaviour
{
	public AudioClip win;
	[NonSerialized]
	private float b = 2f;
	[NonSerialized]
	private bool ones = false;
	[NonSerialized]
	private bool oness = true;
	[NonSerialized]
	private object temp;
	public snow par;

	public virtual void Start()
	{
		// Particles start visible; volume follows master volume.
		if (par)
			par.display = true;
		audio.volume = PlayerPrefs.GetFloat("uni_mastervolume");
	}

	public virtual void OnTriggerStay(Collider other)
	{
		carbody carbody1 = other.gameObject.GetComponent<carbody>();
		if (carbody1)
		{
			PlayerPrefs.SetInt("uni_camera_Blur", 1);
			// Hides the particles every frame the car stays inside, overriding the true set on
			// entry.
			if (par)
				par.display = false;
		}
		// Runs for any collider, once each time ones is clear: before the first entry sound and after
		// each car exit.
		if (!ones)
		{
			Input.ResetInputAxes();
			ones = true;
		}
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		carbody carbody1 = other.gameObject.GetComponent<carbody>();
		// oness is never reset, so entry blur and sound start only on the first entry.
		if (carbody1 && oness)
		{
			oness = false;
			PlayerPrefs.SetInt("uni_camera_Blur", 1);
			StartCoroutine(playsound());
			if (par)
				par.display = true;
		}
	}

	public virtual void OnTriggerExit(Collider other)
	{
		// Stops audio when any collider leaves, car or not.
		audio.Stop();
		carbody carbody1 = other.gameObject.GetComponent<carbody>();
		if (carbody1)
		{
			ones = false;
			PlayerPrefs.SetInt("uni_camera_Blur", 0);
			if (par)
				par.display = true;
		}
	}

	public virtual IEnumerator playsound()
	{
		// Plays only while ones is clear: from the start and after a car exit.
		if (!ones)
		{
			ones = true;
			audio.PlayOneShot(win);
			b = 0;
			yield return new WaitForSeconds(1);
		}
		b = b + 2 * Time.deltaTime;
	}

	public virtual void Main()
	{
	}
}
