/*
 * Scripted handover of control to a second hero object, driven by GameData.guideProgress. Entering
 * the trigger points the camera at targetPoint and moves progress to guideID + 1. The other hero
 * then walks toward this object until it is within 3 units, after which a dialog with id runs and
 * its callback advances progress. Two seconds later the current player object is destroyed, and
 * LevelControl switches to the second hero, which gets the Player tag and a moving camera.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.UI;

public class ChangePlayer : MonoBehaviour
{

    private StopType type = StopType.MoveTarget;
    /* 查看的位置 */
    public Transform targetPoint;
    /* 对话的id */
    public int id;

    public int guideID;
    /* 对话 */
    private static ScenarioDele ep;
    /* 对话判断打开 */
    private bool isDuiHua = false;

    /* 假hero */
    public GameObject player;
    //判断时间
    private float timer;

    // Use this for initialization
    void Start()
    {
        // The extra hero starts untagged, so checks for the Player tag ignore it until the
        // handover.
        GameData.guideProgress = guideID;
        this.player.tag = "Untagged";
        this.player.GetComponent<player>().isMove = true;
    }

    // Update is called once per frame
    void Update()
    {
        // At guideID + 1 the current player is stopped, and the other hero walks with direction -1
        // until it is closer than 3 units to this object.
        if (GameData.guideProgress == guideID + 1)
        {
            LevelControl.Instance.playerObj.setMove(0, 5f);
            this.player.GetComponent<player>().isMove = true;
            this.player.GetComponent<player>().setMove(-1, 5f);

            if (Vector3.Distance(this.player.transform.position, transform.position) < 3)
            {
                this.player.GetComponent<player>().setMove(0, 5f);
                GameData.guideProgress++;
            }

        }
        else if (GameData.guideProgress == guideID + 2 && !isDuiHua)
        {
            // isDuiHua ensures the dialog opens only once. The dialog's callback, not this method,
            // moves progress to guideID + 3.
            ScenarioDele ep = delegate ()
            {
                GameData.guideProgress++;
            };
            ScenarioManager._Instance.ShowDialogScenario(id, ep);
            isDuiHua = true;
        }

        if (GameData.guideProgress == guideID + 3)
        {
            isDuiHua = false;
            LevelControl.Instance.playerObj.setMove(-1, 5f);

            timer += Time.deltaTime;
            // After more than two seconds at guideID + 3 the references swap over. Progress then
            // moves past guideID + 3, so this block runs once.
            if (timer > 2)
            {
                UnityEngine.Object.Destroy(LevelControl.Instance.player.gameObject);


                LevelControl.Instance.playerObj = this.player.GetComponent<player>();
                LevelControl.Instance.player = this.player.transform;
                LevelControl.Instance.playerObj.isMove = false;

                LevelControl.Instance.setSotpCamera(StopType.move);
                LevelControl.Instance.player.gameObject.tag = "Player";

                GameData.guideProgress++;

            }

        }

    }


    public void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            LevelControl.Instance.targetViewPoint = targetPoint;
            LevelControl.Instance.setSotpCamera(type);
            // When no targetPoint is set, the camera falls back to StopType.move.
            if (!LevelControl.Instance.targetViewPoint)
            {
                LevelControl.Instance.setSotpCamera(StopType.move);
            }


            GameData.guideProgress = guideID;


            GameData.guideProgress++;


            // Disabling the trigger collider stops the sequence from starting a second time.
            transform.GetComponent<Collider>().enabled = false;
            LevelControl.Instance.playerObj.isMove = true;


        }

    }
}
