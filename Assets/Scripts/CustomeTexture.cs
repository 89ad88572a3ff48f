/*
 * Every frame, rebuilds the car paint from PlayerPrefs: the body colour and five decal textures on
 * the renderer's material. Body indices 5 to 7 switch off the other decals by pointing them at
 * Customtexture[140], the same slot used when a decal index is below its threshold.
 */
using UnityEngine;

public class CustomeTexture : MonoBehaviour {
public Texture2D[] Customtexture;
public Texture2D[] Strips;
public Color carcolor;
int carStrips;
int carflame;
int carnationalflag;
int carnumbers;
int carbody;


 void  Update (){

// Channels are stored as integers from 0 to 255, so 255 becomes 1.0 and 128 about 0.5.
carcolor.r = PlayerPrefs.GetInt("uni_carcolor_red")/255f; 
carcolor.g = PlayerPrefs.GetInt("uni_carcolor_green")/255f;
carcolor.b = PlayerPrefs.GetInt("uni_carcolor_blue")/255f; 

// Decal choices are stored as floats and truncated to ints here.
carflame = (int)PlayerPrefs.GetFloat("uni_flames");
carStrips = (int)PlayerPrefs.GetFloat("uni_carStrips");
carnationalflag = (int)PlayerPrefs.GetFloat("uni_carnationalflag");
carnumbers = (int)PlayerPrefs.GetFloat("uni_numbers");
carbody = (int)PlayerPrefs.GetFloat("uni_Body");


if(carbody >= 0 && carbody < 5)
{
renderer.material.SetTexture("_DecalTex4", Strips[carbody]);

}else if (carbody >= 5 && carbody <= 7){
renderer.material.SetTexture("_DecalTex4", Strips[carbody]); 
carnationalflag = 140;
carStrips = 140;
carnumbers = 140;
carflame =140;
}else{
renderer.material.SetTexture("_DecalTex4", Strips[carbody]); 
}


if(carflame >= 1)
renderer.material.SetTexture("_DecalTex", Customtexture[carflame]);
else
renderer.material.SetTexture("_DecalTex", Customtexture[140]);

// Unlike the other decals, numbers treat index 0 as a real choice; only negative values fall back
// to 140.
if(carnumbers >= 0)
renderer.material.SetTexture("_DecalTex1", Customtexture[carnumbers]);
else
renderer.material.SetTexture("_DecalTex1", Customtexture[140]);

if(carStrips >= 1)
renderer.material.SetTexture("_DecalTex2", Customtexture[carStrips]);
else
renderer.material.SetTexture("_DecalTex2", Customtexture[140]);

if(carnationalflag >= 1)
renderer.material.SetTexture("_DecalTex3", Customtexture[carnationalflag]);
else
renderer.material.SetTexture("_DecalTex3", Customtexture[140]);





carcolor.a = 255;

renderer.material.SetColor("_Color", carcolor);
    
    }
}
