/*
 * Trigger that sets the level camera to the stop type chosen in the Inspector while the player is
 * inside, and back to move mode when the player leaves.
 */
using UnityEngine;

public class CameraStop : MonoBehaviour {
    public StopType type;
    
    public void OnTriggerEnter(Collider other) {
        if (other.tag == "Player"){
            LevelControl.Instance.setSotpCamera(type);
        }
    }

    public void OnTriggerExit(Collider other) {
        if (other.tag == "Player"){
            LevelControl.Instance.setSotpCamera(StopType.move);
        }
    }
}
