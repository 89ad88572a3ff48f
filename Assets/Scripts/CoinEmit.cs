/*
 * On the first Update, spawns one prefab chosen by the stored playercoin value: 1 gives barel, 2
 * barel_D1, 3 barel_D2, and any other value spawns nothing.
 */
using UnityEngine;

public class CoinEmit : MonoBehaviour {
public GameObject    barel;
  bool ones = true;
  
    public GameObject    barel_D1;
    public GameObject    barel_D2;

public bool start = true;

    void Update () {
    if(start){
     if(PlayerPrefs.GetInt("playercoin") == 1)
           Instantiate(barel, transform.position, transform.rotation);

           if(PlayerPrefs.GetInt("playercoin") == 2)
           Instantiate(barel_D1, transform.position, transform.rotation);

           if(PlayerPrefs.GetInt("playercoin") == 3)
           Instantiate(barel_D2, transform.position, transform.rotation);
              // Cleared whatever the value was, so the choice happens only once.
              start = false;
}
    }
}
