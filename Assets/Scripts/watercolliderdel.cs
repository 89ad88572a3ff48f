using UnityEngine;

public class watercolliderdel : MonoBehaviour {

	void OnTriggerStay(Collider other) {
				// Any object staying in this trigger has its FloatableWater component removed.
				FloatableWater floater = other.gameObject.GetComponent(typeof(FloatableWater)) as FloatableWater;
				if(floater)
				{
					Destroy (floater);
				}
				
			}
}
