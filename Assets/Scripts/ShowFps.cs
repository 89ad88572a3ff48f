using System;
using UnityEngine;

[Serializable]
[ExecuteInEditMode]
public class ShowFps : MonoBehaviour
{
	[NonSerialized]
	private GUIText gui;
	[NonSerialized]
	private float updateInterval = 1f;
	[NonSerialized]
	private double lastInterval;
	[NonSerialized]
	private int frames;

	public virtual void Start()
	{
		lastInterval = Time.realtimeSinceStartup;
		frames = 0;
	}

	public virtual void OnDisable()
	{
		if (gui)
			DestroyImmediate(gui.gameObject);
	}

	public virtual void Update()
	{
		frames++;
		GameObject gameObject;
		float num;
		float val;
		string text;
		num = Time.realtimeSinceStartup;
		if (num > lastInterval + updateInterval)
		{
			// The display is created lazily, at the end of the first one-second interval.
			if (!gui)
			{
				gameObject = new GameObject("FPS Display", typeof(GUIText));
				// Hidden and not saved with the scene; OnDisable removes it with DestroyImmediate,
				// which also works in edit mode.
				gameObject.hideFlags = HideFlags.HideAndDontSave;
				gameObject.transform.position = Vector3.zero;
				gui = gameObject.guiText;
				gui.pixelOffset = new Vector2(5, 55);
			}
			// Frames over elapsed real time, e.g. 120 frames in 2 s gives 60 FPS and 16.7 ms.
			val = (float) (frames / (num - lastInterval));
			// The floor keeps the division defined when val is 0.
			float ms = 1000f / Mathf.Max(val, 1E-05f);
			text = ms.ToString("f1") + "ms " + val.ToString("f2") + "FPS";
			gui.text = text;
			frames = 0;
			lastInterval = num;
		}
	}

	public virtual void Main()
	{
	}
}
