/*
 * Every frame, copies the glass colour, stored as integers from 0 to 255 in PlayerPrefs, into the
 * material's _Color, scaled to the range 0 to 1.
 */
using UnityEngine;

public class Custome_CarGlasscolor : MonoBehaviour {
public Color carcolor;

 void  Update (){

carcolor.r = PlayerPrefs.GetInt("uni_carcolor_glass_red")/255f; 
carcolor.g = PlayerPrefs.GetInt("uni_carcolor_glass_green")/255f;
carcolor.b = PlayerPrefs.GetInt("uni_carcolor_glass_blue")/255f; 


carcolor.a = 255;

renderer.material.SetColor("_Color", carcolor);
    
    }
}
