/*
 * When a Player-tagged collider enters, disables its own box collider so it fires once, locks
 * player input and calls GameHUD.openYiliaobaoLibao.
 */
using UnityEngine;

public class GuideShowControl : MonoBehaviour {

	public int guideProgress;

	public void OnTriggerEnter(Collider other)
	{
		if(other.CompareTag("Player"))
		{
			GetComponent<BoxCollider>().enabled = false;
			LevelControl.Instance.playerObj.setETCInPut(false);
			GameHUD.Instance.openYiliaobaoLibao();
		}
	}
}
