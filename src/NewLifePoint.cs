/*
 * When an object tagged Player enters this trigger, this transform becomes the player's new life
 * point.
 */
using UnityEngine;

public class NewLifePoint : MonoBehaviour {

    public void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            LevelControl.Instance.playerObj.setNewLifePoint(transform);
        }
    }
}
