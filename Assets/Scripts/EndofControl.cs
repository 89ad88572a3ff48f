using UnityEngine;

public class EndofControl : MonoBehaviour {
// The car entering this zone takes this value as its carcontrol.
public bool endofcontrol;
}
