/*
 * Shows frame time and frame rate in a GUIText that is created on first use and refreshed about
 * once per updateInterval seconds from the frames counted since the last refresh. The GUIText is
 * destroyed when the component is disabled.
 */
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
		float now = Time.realtimeSinceStartup;
		if (now > lastInterval + updateInterval)
		{
			if (!gui)
			{
				GameObject display = new GameObject("FPS Display", typeof(GUIText));
				// The display is hidden and not saved, so OnDisable is what removes it.
				display.hideFlags = HideFlags.HideAndDontSave;
				display.transform.position = Vector3.zero;
				gui = display.guiText;
				gui.pixelOffset = new Vector2(5, 55);
			}
			// For example, 90 frames over 1.5 s gives 60 FPS, shown as 16.7 ms.
			float fps = (float) (frames / (now - lastInterval));
			// The floor keeps the division defined when fps is 0.
			float ms = 1000f / Mathf.Max(fps, 1E-05f);
			gui.text = ms.ToString("f1") + "ms " + fps.ToString("f2") + "FPS";
			frames = 0;
			lastInterval = now;
		}
	}

	public virtual void Main()
	{
	}
}
