/*
 * A weapon pickup that switches the player to gunID on first contact and then destroys itself.
 * Below guide progress 106, the weapon is marked unowned at start and owned on pickup, and input
 * is paused until a dialog's callback turns it back on. At or above 106, a weapon already owned
 * removes its pickup at start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PropItemGun : MonoBehaviour
{
    //武器ID
    public int gunID;
	public int showGunIndex;
    [SerializeField]
    public GameObject[] obj;
    private bool istouch=false;
    // Use this for initialization
    void Start()
    {
		StartCoroutine(Init());		
    }
    IEnumerator Init()
    {
        if (GameData.guideProgress < 106)//技能引导阶段前都能打开 角色引导阶段不能打开
        {
            GameBean.qiangxieBean[gunID].yongyou = 0;
        }
        // Waits one frame before checking ownership, and shows only the model at showGunIndex if
        // the weapon is still not owned.
        yield return null;
        if (GameBean.qiangxieBean[gunID].yongyou != 1)
        {
            obj[showGunIndex].SetActive(true);
        }
        else
        {
            remove();
        }
    }
    // Update is called once per frame
    void Update()
    {

    }
    public void LateUpdate()
    {
        // The trigger only sets the flag, and the pickup is applied here in LateUpdate. Destroying
        // the object afterwards keeps the pickup from being applied twice.
        if (istouch)
        {
            LevelControl.Instance.playerObj.changeGunID_Item(gunID);
            if (GameData.guideProgress < 106)
            {
                GameBean.qiangxieBean[gunID].yongyou = 1;
                ScenarioDele s = delegate
                {
                    LevelControl.Instance.playerObj.setETCInPut(true);
                };
                ScenarioManager._Instance.ShowDialogScenario(8,s);
            }
            remove();
        }
    }

    public void OnTriggerEnter(Collider other)
    {
        if (istouch) return;
        if (other.tag == "Player")
        {
            istouch = true;
            if (GameData.guideProgress < 106)
            {
                LevelControl.Instance.playerObj.setETCInPut(false);
            }
        }
    }
    void remove()
    {
        Destroy(gameObject);
    }
}
