/*
 * Logs the body's X Euler angle whenever a collision contact ends.
 */
using UnityEngine;

public class carbody : MonoBehaviour {
    int frontflip;
   void OnCollisionExit(Collision other1){
    print(transform.eulerAngles.x);
    }
}
