/*
 * Removes the FloatableWater component from any object staying inside this trigger.
 */
using UnityEngine;

public class watercolliderdel : MonoBehaviour {

	void OnTriggerStay(Collider other) {
				FloatableWater floater = other.gameObject.GetComponent<FloatableWater>();
				if(floater)
				{
					Destroy (floater);
				}
				
			}
}
