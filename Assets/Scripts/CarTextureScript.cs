/*
 * Each frame sets the material's _AlphaMap to the Customtexture entry at the stored car4_main
 * index.
 */
using UnityEngine;

public class CarTextureScript : MonoBehaviour {
	public Texture2D[] Customtexture;

void Update () { 
renderer.material.SetTexture("_AlphaMap", Customtexture[PlayerPrefs.GetInt("car4_main")]);
}
}
