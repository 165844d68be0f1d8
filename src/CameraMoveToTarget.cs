/*
 * Trigger that, while the player is inside, switches the level camera to MoveTarget mode aimed at
 * targetPoint, and returns it to move mode when the player leaves.
 */
using UnityEngine;

public class CameraMoveToTarget : MonoBehaviour {
    public Transform targetPoint;
    private StopType type = StopType.MoveTarget;
	public void OnTriggerEnter(Collider other){
        if(other.CompareTag("Player")){
            LevelControl.Instance.targetViewPoint = targetPoint;
            LevelControl.Instance.setSotpCamera(type);
            // An unassigned targetPoint undoes the switch just made, leaving the camera in plain
            // move mode.
            if(!LevelControl.Instance.targetViewPoint){
                LevelControl.Instance.setSotpCamera(StopType.move);
            }
         }
    }

    public void OnTriggerExit(Collider other){
        if(other.CompareTag("Player")){
          		LevelControl.Instance.setSotpCamera(StopType.move);
        }
    }
}
