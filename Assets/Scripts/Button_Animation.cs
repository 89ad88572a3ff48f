using UnityEngine;

public class Button_Animation : MonoBehaviour {
public bool enter;

// A click on the button starts the cutscene.
void OnMouseDown(){
enter = true;
}
}
