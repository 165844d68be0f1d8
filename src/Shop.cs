/*
 * Shows one of three store sections under shangchengPlane with the matching toggle on. It starts
 * purchases by passing a product number to SdkControl.onBilling. buyGoldOK and buyDiamondOK credit
 * gold or diamonds from GameData.goldData and GameData.diamondData, separately from the request
 * methods.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Shop : MonoBehaviour
{
    public Transform parent;
    public GameObject shangchengPlane;
    public Transform huodeObj;
    public Transform allObj;
    public GameObject libaoObj;
    public GameObject goldObj;
    public GameObject diamondObj;
    public GameObject huodePlane;
    public Toggle[] toggle;

    private static Shop _instance;
    public static Shop Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new Shop();
            }
            return _instance;
        }
    }

    public void Awake()
    {
        _instance = this;
    }

    void Start()
    {
    }

    void Update()
    {
    }

    /// <summary>
    /// id 0 shows the gold section, 1 the diamonds and 2 the packs. The other two toggles are
    /// switched off before the chosen one is switched on. Any other id hides all three sections and
    /// leaves the panel as it was.
    /// </summary>
    public void openShop(int id)
    {
        libaoObj.SetActive(false);
        goldObj.SetActive(false);
        diamondObj.SetActive(false);
        if (id == 0)
        {
            toggle[0].isOn = false;
            toggle[2].isOn = false;
            toggle[1].isOn = true;
            shangchengPlane.SetActive(true);
            goldObj.SetActive(true);
            // The section container's scale is reset to one each time the shop opens.
            allObj.localScale = Vector3.one;
        }
        else if (id == 1)
        {
            toggle[0].isOn = false;
            toggle[1].isOn = false;
            toggle[2].isOn = true;
            shangchengPlane.SetActive(true);
            diamondObj.SetActive(true);
            allObj.localScale = Vector3.one;
        }
        else if (id == 2)
        {
            toggle[1].isOn = false;
            toggle[2].isOn = false;
            toggle[0].isOn = true;
            shangchengPlane.SetActive(true);
            libaoObj.SetActive(true);
            allObj.localScale = Vector3.one;
        }
    }

    public void closeShop()
    {
        closeShop1();
    }

    private void closeShop1()
    {
        shangchengPlane.SetActive(false);
    }

    /// <summary>
    /// Packs 0 and 1 start billing while at least one of their three listed items is unowned, and
    /// otherwise show a tip. Pack 2 always bills. Pack 3 bills only while GameData.isBuyXinShouBox
    /// is below 1.
    /// </summary>
    public void openLibao(int id)
    {
        switch (id)
        {
            case 0:
                if (GameBean.pifuBean[1].yongyou == 0 || GameBean.qiangxieBean[3].yongyou == 0 || GameBean.qiangxieBean[14].yongyou == 0)
                {
                    SdkControl.onBilling(8);
                }
                else
                {
                    GameData.Instance.openTips1(parent, "已拥有");
                }
                break;
            case 1:
                if (GameBean.pifuBean[2].yongyou == 0 || GameBean.qiangxieBean[4].yongyou == 0 || GameBean.qiangxieBean[16].yongyou == 0)
                {
                    SdkControl.onBilling(9);
                }
                else
                {
                    GameData.Instance.openTips1(parent, "已拥有");
                }
                break;
            case 2:
                SdkControl.onBilling(10);
                break;
            case 3:
                if (GameData.isBuyXinShouBox < 1)
                {
                    SdkControl.onBilling(11);
                }
                else
                {
                    GameData.Instance.openTips1(parent, "已拥有");
                }
                break;
        }
    }

    public void buyGold(int id)
    {
        Music.Instance().playSound("UIButton");
        SdkControl.onBilling(id);
    }

    /// <summary>
    /// Diamond products follow the gold ones in the billing numbering, so id 0 requests product 4.
    /// </summary>
    public void buyDiamond(int id)
    {
        Music.Instance().playSound("UIButton");
        SdkControl.onBilling(id + 4);
    }

    /// <summary>
    /// Adds goldData[id].num gold and shows a tip. For id 3, when a level HUD exists and has
    /// reached a win or lose state, it also closes that HUD's gold view and adds its goldNum a
    /// second time with its own tip.
    /// </summary>
    public void buyGoldOK(int id)
    {
        Gold.Instance.setGold(GameData.goldData[id].num);
        GameData.Instance.openTips1(parent, "金币+" + GameData.goldData[id].num);
        Music.Instance().playSound("Reward");
        if (GameHUD.Instance != null && id == 3)
        {
            if (GameHUD.Instance.win || GameHUD.Instance.lose)
            {
                GameHUD.Instance.closeGold();
                Gold.Instance.setGold(GameHUD.Instance.goldNum);
                GameData.Instance.openTips1(parent, "金币+" + GameHUD.Instance.goldNum);
            }
        }
        // The lobby HUD's markers depend on the balance, so they are refreshed when that HUD
        // exists.
        if (LobbyHUDControl.Instance != null)
        {
            LobbyHUDControl.Instance.setHongdian(false);
        }
        SaveData.save();
    }

    public void buyDiamondOK(int id)
    {
        Diamond.Instance.setDiamond(GameData.diamondData[id].num);
        GameData.Instance.openTips1(parent, "钻石+" + GameData.diamondData[id].num);
        Music.Instance().playSound("Reward");
        SaveData.save();
        if (LobbyHUDControl.Instance != null)
        {
            LobbyHUDControl.Instance.setHongdian(false);
        }
    }
}
