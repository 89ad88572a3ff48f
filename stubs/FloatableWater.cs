// Stand-in for the buoyancy component of the water package, which is outside code: watercolliderdel
// only looks it up and destroys it.
using UnityEngine;

public class FloatableWater : MonoBehaviour {
}
