/*
 * Once the player has touched this trigger, waits until the player's controller is grounded, then
 * disables player input, opens the HUD panel chosen by talkID and switches itself off for good.
 */
using UnityEngine;

public class EnemyStudyFlush : MonoBehaviour {
    private bool isTrue = false;

    private bool isCreate = false;

    public int talkID = 0;
    // Use this for initialization
    void Start () {
        
    }
	
	// Update is called once per frame
	void Update () {
       
        // isCreate makes the panel open only once, and the disabled collider stops any further
        // triggers.
        if (isCreate)
        {
            return;
        }
        if(isTrue){
			
            if(LevelControl.Instance.playerObj.controller.isGrounded){
                LevelControl.Instance.playerObj.setETCInPut(false);
                // Only talkID 0 and 4 open a panel; any other value still locks input and marks
                // the trigger as used.
                if (talkID == 0)
                {
                    GameHUD.Instance.openShouleiLibao();
                }else if (talkID == 4)
                {
                    GameHUD.Instance.openZhiyuanbaoLibao();
                }
                Debug.Log("EnemyStudyFlushEnemyStudyFlushEnemyStudyFlushEnemyStudyFlush");
                isCreate = true;
                GetComponent<BoxCollider>().enabled = false;
            }
		}
    }
    public void OnTriggerEnter(Collider other){
        if (other.CompareTag ("Player")) {
			isTrue = true;
            }
    }

    private void addTalk()
    {
        StartCoroutine(GuideControl.Instance.showGuide(talkID));
    }
}
