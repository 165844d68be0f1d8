/*
 * Drives the in-level heads-up display: it forwards touch buttons to the player object held by
 * LevelControl, keeps the health, ammo, score, item counts and mission text current, and runs the
 * end-of-level panels. A win moves through a timed chain: openWin, openWin1, openWin2, and then
 * either the gold-grab panel or openWin3, which may open the six-card draw. Closing the draw calls
 * openWin again, and by then the win flag stops the chain from starting a second time. A loss goes
 * through openLose to either the revival panel or the lose panel, and the win and lose flags keep
 * the two paths from running together. Many branches read GameData.guideProgress and the switch
 * flags on GameData to choose guide steps, offers and rewards.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class GameHUD : MonoBehaviour {
    /// <summary>
    /// Awake sets this to the scene component, so the Instance getter only creates an object of its
    /// own if it is read before Awake has run.
    /// </summary>
    private static GameHUD _instance;

    public Canvas canvas;
    public Transform parent;

    /// <summary>
    /// Created in init, and only chouqu draws from it, so the card draw must not run before Start.
    /// </summary>
    private System.Random rand;

    public GameObject topPanel;
    public GameObject bottomPanel;
    public GameObject jiantou;

    public Sprite[] playerHeadSprite;
    public Image playerHead;
    
    public Image hp;
    public Text zidanshu;
    public Text fenshu;
    public GameObject jinggao;
    public Text[] itemNum;
    public Text mubiao;
    public GameObject renwumubiao;

    public GameObject goldPanel;
    public GameObject goldClose;
    public GameObject goldStr1;
    public GameObject goldStr2;
    public GameObject goldStr3;
    public GameObject goldLingqu;
    public GameObject goldQueding;
    public Image zhizhen;
    public Text goldNumText;
    public int goldNum;
    public GameObject goldPrice;

    public GameObject winPanel;
    public Transform winObj;
    public Text winGold;
    public GameObject[] starTexiao;
    /// <summary>
    /// Starts at 0; openWin1 sets it to 1, 2 or 3, and showStar and the level star records both
    /// read it.
    /// </summary>
    int winStar = 0;//本关获得星星
    public GameObject winInfo;

    public GameObject chongxinkaishi;
    public Image jixuyouxi;

    public GameObject choujiangPanel;
    public Transform choujiangObj;
    public Sprite[] choujiangkapai;
    public Sprite[] choujiangIconSprite;
    public Sprite[] choujiangBuySprite;
    public GameObject choujiangClose;
    public GameObject choujiangXuanze;
    public GameObject quanbugoumai;
    public GameObject quanbulingqu;
    public Text quanbugoumaiPrice;
    public Image[] choujiangItem;
    /// <summary>
    /// These per-card arrays are all sized to choujiangItem.Length in init and indexed by card
    /// slot; fanpai1, fanpai2, guang, choujiangIcon and choujiangNum cache children 0 to 4 of each
    /// card.
    /// </summary>
    GameObject[] fanpai1;
    GameObject[] fanpai2;
    Image[] guang;
    Image[] choujiangIcon;
    Text[] choujiangNum;
    /// <summary>
    /// Glow angle in degrees for each card; Update adds 1 per frame to the entry for the card in
    /// xuanzhuan.
    /// </summary>
    int[] dushu;
    /// <summary>
    /// Reward type code for each card slot, using the codes listed above randItem; zhongjiangNum
    /// holds the matching amount.
    /// </summary>
    int[] zhongjiangType;
    int[] zhongjiangNum;

    public GameObject losePanel;
    public Transform loseObj;
    public GameObject loseInfo;
    public Text[] shibaiItemNum;

    public GameObject pausePanel;
    public Toggle yinyue;
    public Toggle yinxiao;
    public Text zantingMubiao;
    public GameObject fuhuoPanel;//复活
    public GameObject tuichuPanel;//退出

    public GameObject shouleiLibao;
    public GameObject yiliaobaoLibao;
    public GameObject zhiyuanbaoLibao;

    public GameObject FrontBack;                                        //转场动画

    public GameObject bossHpImage;
    public Image bossHp;

    public RectTransform r_inputThumb;
    public GameObject etcInputLeft;
    public GameObject etcInputRight;

    public Image black;
    public Image playerhit;
    public Image playerHpWarning;
    public Image playerHpBoxWarning;
    public Image playerMissileBoxWarning;

    public Transform moneyFly_obj;

    /// <summary>
    /// Stamped from the wall clock in Start, so the clear time that openWin1 measures also counts
    /// any time the game spent paused.
    /// </summary>
    DateTime dateTime;

    /// <summary>
    /// Frame counter for the blinking warning; -1 means idle, and openJinggao restarts it at 0.
    /// </summary>
    private int jinggaoTime = -1;
    /// <summary>
    /// Card slot whose glow Update rotates and openAllItem shows; -1 turns both off, and
    /// openChoujiang resets it to -1.
    /// </summary>
    private int xuanzhuan = -1;

    public Transform guide_Dao;
    public Transform guide_YinLiaoBao;
    public Transform guide_ShouLei;
    public Transform guide_ZhiYuanBao;

    /// <summary>
    /// Becomes true on the first frame the attack button reads held and false on the first frame it
    /// does not, so AttBtn starts firing only once per press.
    /// </summary>
    private bool isDown = false;
    /// <summary>
    /// Tracks which equipped slot changeGun has switched to; false means slot 0.
    /// </summary>
    private bool isSecond = false;

    private int index = 0;

    // E_X 战役模式道具战技施放引导举牌
    private static ScenarioDele ew = null;
    private static ScenarioDele ex = null;
    private static ScenarioDele ey = null;

    // E_X 导弹箱子暂代为战役模式道具战技npc
    public static float time_waitUseMissileBox = 0.0f;

    /// <summary>
    /// gold1 is the level's money total, gold2 the value the win panel shows so far, and addGoldNum
    /// the amount Update adds each frame while goldAdd is set.
    /// </summary>
    int gold1;
    int gold2;
    int addGoldNum;
    int time1;
    /// <summary>
    /// Set once by openWin; while it is set, openLose returns at once and closeGold goes on to
    /// openWin3.
    /// </summary>
    public bool win;
    bool goldAdd;
    /// <summary>
    /// Value of SaveData.miao captured when the gold panel opens; Update compares the current value
    /// with it to decide whether the round ends early.
    /// </summary>
    int miao;
    /// <summary>
    /// Number of taps counted by qiangjinbi since openGold.
    /// </summary>
    int dianjicishu;
    public ParticleSystem baojinbi;
    /// <summary>
    /// 0 when the gold round runs out on the pointer tween, 1 when Update ends it early on the tap
    /// rate; goldTimeEnd and buyGold branch on it.
    /// </summary>
    int endType;
    /// <summary>
    /// Set by openLose and cleared by fuhuo; while it is set, openWin returns at once.
    /// </summary>
    public bool lose;

    public static int yindaoID;

    public static GameHUD Instance {
        get {
            // Only reached when something reads Instance before Awake; Awake later replaces the
            // reference with the scene component.
            if (_instance == null)
                _instance = new GameHUD();
            return _instance;
        }
    }

    public void Awake() {
        _instance = this;
    }

    void Start() {
        // The track name is built from the 0-based chapter, so zhangID 0 plays "zhang1Music".
        Music.Instance().playMusic("zhang" + (GameData.zhangID + 1) + "Music");
        // Clear-time reference point for the star rating in openWin1.
        dateTime = DateTime.Now;
        init();
        // The fade runs after init so the HUD is already filled in when the black cover clears.
        StartCoroutine(fadeBlack());
    }

    void init() {
        rand = new System.Random();
        // The card draw stays locked until openChoujiang schedules setChouquClick.
        isClick = false;
        // E_X 战役模式开启
        if (GameData.guideProgress < 100) {
            playerHead.sprite = playerHeadSprite[0];
        } else {
            playerHead.sprite = playerHeadSprite[GameData.zhuangbei[2]];
        }

        // Later loops run to 6 and randItem writes slot 5, so choujiangItem must have at least six
        // cards.
        fanpai1 = new GameObject[choujiangItem.Length];
        fanpai2 = new GameObject[choujiangItem.Length];
        guang = new Image[choujiangItem.Length];
        choujiangIcon = new Image[choujiangItem.Length];
        choujiangNum = new Text[choujiangItem.Length];
        dushu = new int[choujiangItem.Length];
        zhongjiangType = new int[choujiangItem.Length];
        zhongjiangNum = new int[choujiangItem.Length];
        for (int a = 0; a < choujiangItem.Length; a++) {
            // Each card prefab must keep its children in this order: two flip faces, the glow, the
            // icon and then the amount text.
            fanpai1[a] = choujiangItem[a].transform.GetChild(0).gameObject;
            fanpai2[a] = choujiangItem[a].transform.GetChild(1).gameObject;
            guang[a] = choujiangItem[a].transform.GetChild(2).GetComponent<Image>();
            choujiangIcon[a] = choujiangItem[a].transform.GetChild(3).GetComponent<Image>();
            choujiangNum[a] = choujiangItem[a].transform.GetChild(4).GetComponent<Text>();
        }
        setLevelMubiao(LevelControl.levelData.mubiao);
        setItemNum();
        // Shows a score of 0 at the start of the level.
        addGold(0);

        // E_X 战役模式开始
        if (GameData.guideProgress < 106 || GameRunSetting.getGameMode() == GameMode.GameTryOnMap) {
            renwumubiao.SetActive(false);
        }
    }

    IEnumerator fadeBlack() {
        // Holds the black cover for 0.5 s and then fades it out over 0.3 s; fadeBlackEnd switches
        // it off once it is fully clear.
        yield return new WaitForSeconds(0.5f);
        black.DOFade(0, 0.3f).OnComplete(fadeBlackEnd);
    }

    void fadeBlackEnd() {
        black.gameObject.SetActive(false);
    }

    void Update() {
        //E_X 战技充能
        if(time_waitUseMissileBox > 0) {
            time_waitUseMissileBox -= FrameworkInit.dTime;
        }

        jinggaoUpdata();
        AttBtn();

        // Turns the glow 1 degree per frame, so its speed follows the frame rate: at 60 fps it
        // makes one full turn in 6 s.
        if(xuanzhuan > -1) {
            guang[xuanzhuan].transform.rotation = Quaternion.Euler(new Vector3(0, 0, dushu[xuanzhuan]));
            dushu[xuanzhuan]++;
        }
        // Counts the win gold up by a fixed step and clamps it at the end: with gold1 = 1000 the
        // step is 50, so the total is reached in 20 frames.
        if (goldAdd) {
            gold2 += addGoldNum;
            if (gold2 >= gold1) {
                gold2 = gold1;
                goldAdd = false;
            }
            winGold.text = "" + gold2;
        }

        // Ends the gold round early when enough taps come in: if the counter has gone up by 2
        // since openGold, 3 taps are enough. goldTimeEnd switches goldClose on, so this check can
        // fire only once per round.
        if(goldPanel.activeSelf && !goldClose.activeSelf && SaveData.miao > miao && dianjicishu >= (SaveData.miao - miao) * 1.5f) {
            endType = 1;
            goldTimeEnd();
        }
    }

    public void LateUpdate() {
        // The thumb must move more than 2 units from centre before an arrow shows, so small
        // movements around zero leave both arrows hidden.
        if(r_inputThumb.anchoredPosition.x < -2){
            etcInputLeft.SetActive(true);
        }else{
            // Only turns the arrow off when it is currently showing.
            if(etcInputLeft.activeInHierarchy){
                etcInputLeft.SetActive(false);
            }
        }

        if(r_inputThumb.anchoredPosition.x > 2){
            etcInputRight.SetActive(true);
        }else{
            if(etcInputRight.activeInHierarchy){
                etcInputRight.SetActive(false);
            }
        }
    }

    /// <summary>
    /// The lose-panel counts use the order 0, 2, 1, which matches the button ids in buyItem: button
    /// 1 sells item 2 and button 2 sells item 1.
    /// </summary>
    public void setItemNum() {
        shibaiItemNum[0].text = "已拥有" + GameData.itemData[0].num + "个";
        shibaiItemNum[1].text = "已拥有" + GameData.itemData[2].num + "个";
        shibaiItemNum[2].text = "已拥有" + GameData.itemData[1].num + "个";
        // The in-level counts map directly, so GameData.itemData must have at least three entries.
        for(int a = 0; a < 3; a++) {
            itemNum[a].text = "" + GameData.itemData[a].num;
        }
    }

    public void uiCome() {
        // Slides both bars onto the screen; uiOut moves them back out to 66 and -152 with the same
        // 0.3 s ease.
        topPanel.transform.GetComponent<RectTransform>().DOAnchorPosY(-52, 0.3f).SetEase(Ease.OutQuart);
        bottomPanel.transform.GetComponent<RectTransform>().DOAnchorPosY(135, 0.3f).SetEase(Ease.OutQuart);
    }

    public void uiOut() {
        topPanel.transform.GetComponent<RectTransform>().DOAnchorPosY(66, 0.3f).SetEase(Ease.OutQuart);
        bottomPanel.transform.GetComponent<RectTransform>().DOAnchorPosY(-152, 0.3f).SetEase(Ease.OutQuart);
    }

    //移动端用
    public void moveLeft() {
        // The first argument sets the direction, -1 for left and 1 for right; the release handlers
        // send 0 to stop the player.
        LevelControl.Instance.playerObj.setMove(-1, 5);
    }

    public void moveLeftUP() {
        LevelControl.Instance.playerObj.setMove(0, 5);
    }

    public void moveRight() {
        LevelControl.Instance.playerObj.setMove(1, 5);
    }

    public void moveRightUP() {
        LevelControl.Instance.playerObj.setMove(0, 5);
    }

    void AttBtn() {
        // Runs every frame from Update. Firing only starts while the button is held and the
        // player's parachute time has run out.
        if(ETCInput.GetButton("Att") && LevelControl.Instance.playerObj.playerParachuteTime <= 0) {
            if(isDown == false) {
                LevelControl.Instance.playerObj.saveFire = true;
                LevelControl.Instance.playerObj.setPlayerFire(true);
                isDown = true;
            }
            // Shrinks child 0 of the bottom bar as press feedback; the release branch sets it back
            // to full size.
            bottomPanel.transform.GetChild(0).GetComponent<RectTransform>().localScale = new Vector2(0.8f, 0.8f);

            // E_X 新手教学第一步达成射击刷新
            if (GameData.guideProgress == 1) {
                GameData.guideProgress++;
                GuideControl.Instance.planeBack.SetActive(false);
                LevelControl.Instance.playerObj.setETCInPut(true);
                // Moves the guide marker to the first sibling position, so it draws beneath its
                // siblings.
                guide_Dao.SetAsFirstSibling();
            }
        }else {
            // Clearing this on every frame the button is not held lets the next press start firing
            // again.
            isDown = false;
            // True only on the frame the button is released, so firing stops once and the button
            // goes back to full size.
            if(ETCInput.GetButtonUp("Att")) {
                LevelControl.Instance.playerObj.saveFire = false;
                LevelControl.Instance.playerObj.setPlayerFire(false);
                bottomPanel.transform.GetChild(0).GetComponent<RectTransform>().localScale = Vector2.one;
            }
        }
    }

    //换枪
    public void changeGun() {
        // With one equipped gun this only shows a tip; an empty array does nothing.
        int[] zhuangbei = GameData.zhuangbei;//装备中的枪
        if(zhuangbei.Length == 1) {
            GameData.Instance.openTips("未装备其他武器");
            return;
        }else if(zhuangbei.Length > 1) {
            // Flips to the other slot first and flips back if slot 1 holds a negative id, so
            // isSecond always matches the gun in use.
            isSecond = !isSecond;
            if(isSecond == true) {
                if(zhuangbei[1] < 0) {
                    GameData.Instance.openTips("未装备其他武器");
                    isSecond = !isSecond;
                    return;
                }
                LevelControl.Instance.playerObj.changeGunID_Item(zhuangbei[1]);
                GameData.currentSlot = 1;//设置当前武器为副武器
            } else {
                LevelControl.Instance.playerObj.changeGunID_Item(zhuangbei[0]);
                GameData.currentSlot = 0;//设置当前武器为主武器
            }
        }
    }

    //攻击（近战）
    public void qiangxieAtt() {
        // Sweeps a box with zero width and depth and a half-height of 0.5 from the player along
        // its forward axis for up to 2 units; a hit switches to the knife, anything else falls
        // back to firing.
        if(Physics.BoxCast(LevelControl.Instance.playerObj.transform.position, new Vector3(0, 0.5f, 0), 
                        LevelControl.Instance.playerObj.transform.forward, Quaternion.identity, 2)) {
            LevelControl.Instance.playerObj.setPlayKnife();//近战攻击
        } else {
            LevelControl.Instance.playerObj.saveFire = true;
            LevelControl.Instance.playerObj.setPlayerFire(true);
        }

        bottomPanel.transform.GetChild(0).GetComponent<RectTransform>().localScale = new Vector2(0.8f, 0.8f);
    }

    //攻击（近战）
    public void qiangxieAttUp() {
        // Ends both the knife and the fire state, since the press may have started either one.
        LevelControl.Instance.playerObj.setKnifeEnd();
        LevelControl.Instance.playerObj.saveFire = false;
        LevelControl.Instance.playerObj.setPlayerFire(false);
        bottomPanel.transform.GetChild(0).GetComponent<RectTransform>().localScale = Vector2.one;
    }

    public void shouleiAtt() {
        guide_ShouLei.GetComponent<RectTransform>().localScale = new Vector2(0.8f, 0.8f);
        LevelControl.Instance.playerObj.setBomb();

        // E_X 新手引导手雷相关
        if(GameData.guideProgress == 1) {
            GameData.guideProgress++;
            GuideControl.Instance.planeBack.SetActive(false);
            LevelControl.Instance.playerObj.setETCInPut(true);
        }
        // Closes the click prompt that the grenade offer chain in buyShouleiLibao opens.
        ScenarioManager._Instance.CloseClickScenario();
    }

    public void shouleiUp() {
        guide_ShouLei.GetComponent<RectTransform>().localScale = Vector2.one;
        // Updates the grenade count on the guide button from itemData[2], the same entry that
        // itemNum shows.
        guide_ShouLei.GetChild(0).GetComponent<Text>().text = GameData.itemData[2].num + "";
    }
    
    public void jumpDown() {
        LevelControl.Instance.playerObj.setJump();
        // Child 3 of the bottom bar is the jump button; jumpUp restores its size.
        bottomPanel.transform.GetChild(3).GetComponent<RectTransform>().localScale = new Vector2(0.8f, 0.8f);
    }

    public void jumpUp() {
        bottomPanel.transform.GetChild(3).GetComponent<RectTransform>().localScale = Vector2.one;
    }

    public void setHp(float num) {
        // The bar reaches its value after 0.2 s, and openWin1 reads the bar's fill when it rates
        // stars.
        hp.DOFillAmount(num, 0.2f);
    }

    public void openBossHp() {
        bossHpImage.SetActive(true);
    }

    public void closeBossHp () {
        bossHpImage.SetActive(false);
    }

    public void setBossHp (float num) {
        bossHp.DOFillAmount(num, 0.2f);
    }

    public void useHpBox() {
        // A full bar stops the use, and setItemNum is not reached, so nothing else changes.
        if(LevelControl.Instance.playerObj.isHpFull()) {
            GameData.Instance.openTips("当前生命已满");
            return;
        }else {
            LevelControl.Instance.playerObj.setUseHpBox();
        }
        
        // E_X 新手引导
        if (GameData.guideProgress == 3) {
            GameData.guideProgress++;
            GuideControl.Instance.planeBack.SetActive(false);
            LevelControl.Instance.playerObj.setETCInPut(true);
        }

        setItemNum();
    }
    public void useMissileBox() {
        // Calls are ignored while the cooldown is still above zero.
        if(time_waitUseMissileBox > 0) {
            return;
        }

        LevelControl.Instance.playerObj.setMissile();
        setItemNum();
    }

    public void setLevelMubiao(int num) {
        // Before guide progress 100 the goal is always the same fixed text, whatever the level
        // type.
        if(GameData.guideProgress < 100) {
            mubiao.text = "到达关底";
            zantingMubiao.text = "任务目标：到达关底";
        } else {
            // A level type without a case leaves both texts and the arrow as they were.
            switch(LevelControl.levelData.type) {
                case 0:
                    jiantou.SetActive(false);
                    if(num > 0) {
                        mubiao.text = "还需消灭怪物<color=#0cff00ff>" + num + "</color>只";
                        zantingMubiao.text = "任务目标：还需消灭怪物<color=#0cff00ff>" + num + "</color>只";
                    } else {
                        mubiao.text = "完成";
                        zantingMubiao.text = "任务目标：完成";
                    }
                    break;
                case 1:
                    // Only types 1 and 3 show the guide arrow, and it hides again once the count
                    // reaches zero.
                    jiantou.SetActive(true);
                    if(num > 0) {
                        mubiao.text = "还需找到<color=#0cff00ff>" + num + "</color>个宝箱";
                        zantingMubiao.text = "任务目标：还需找到<color=#0cff00ff>" + num + "</color>个宝箱";
                    } else {
                        mubiao.text = "完成";
                        zantingMubiao.text = "任务目标：完成";
                        jiantou.SetActive(false);
                    }
                    break;
                case 2:
                    jiantou.SetActive(false);
                    if(num > 0) {
                        mubiao.text = "坚持<color=#0cff00ff>" + num + "</color>秒";
                        zantingMubiao.text = "任务目标：坚持<color=#0cff00ff>" + num + "</color>秒";
                    } else {
                        mubiao.text = "完成";
                        zantingMubiao.text = "任务目标：完成";
                    }
                    break;
                case 3:
                    jiantou.SetActive(true);
                    if(num > 0) {
                        mubiao.text = "还需消灭<color=#0cff00ff>" + num + "</color>个通缉怪";
                        zantingMubiao.text = "任务目标：还需消灭<color=#0cff00ff>" + num + "</color>个通缉怪";
                    } else {
                        mubiao.text = "完成";
                        zantingMubiao.text = "任务目标：完成";
                        jiantou.SetActive(false);
                    }
                    break;
                case 4:
                    jiantou.SetActive(false);
                    // A timer at or below zero shows 0 instead of the negative value.
                    if(num > 0) {
                        mubiao.text = "倒计时<color=#0cff00ff>" + num + "</color>秒内找到终点";
                        zantingMubiao.text = "任务目标：<color=#0cff00ff>" + num + "</color>秒内找到终点";
                    } else {
                        mubiao.text = "倒计时<color=#0cff00ff>" + 0 + "</color>秒内找到终点";
                        zantingMubiao.text = "任务目标：<color=#0cff00ff>" + 0 + "</color>秒内找到终点";
                    }
                    break;
                case 5:
                    jiantou.SetActive(false);
                    // This goal shows no count, so num only tells whether the goal is still open.
                    if(num > 0) {
                        mubiao.text = "找到首领并成功击杀";
                        zantingMubiao.text = "任务目标：找到首领并击杀";
                    } else {
                        mubiao.text = "完成";
                        zantingMubiao.text = "任务目标：完成";
                    }
                    break;
            }
        }

    }

    public void addGold(int num) {
        // Shows num as it is; callers pass the running total, not an amount to add.
        fenshu.text = "" + num;
    }

    public void setZidan(int num,int max) {
        // Returns early when the ammo text is not assigned.
        if(zidanshu == null) {
            return;
        }
        zidanshu.text = num + "/" + max;
    }

    public void openPause() {
        Music.Instance().playSound("UIButton");
        jiantou.SetActive(false);
        pausePanel.SetActive(true);
        // Also hides the arrow; closePause brings it back only for level types 1 and 3.
        LevelControl.isPause = true;
    }

    public void closePause() {
        Music.Instance().playSound("UIButton");
        if(LevelControl.levelData.type == 1 || LevelControl.levelData.type == 3) {
            jiantou.SetActive(true);
        }
        pausePanel.SetActive(false);
        LevelControl.isPause = false;
    }

    public void openWin(int star) {
        // A loss already in progress blocks the win. The first call starts the chain, and later
        // calls only repeat uiOut, setWin and the game state.
        if(lose == true) {
            return;
        }
        uiOut();
        LevelControl.Instance.playerObj.setWin();
        LevelControl.gameState = 1;
        if(win == false) {
            win = true;
            // Slows the game to 0.75 speed; Invoke runs on scaled time, so openWin1 fires after
            // about 0.8 s of real time and sets the speed back to 1.
            Time.timeScale = 0.75f;
            Invoke("openWin1", 0.6f);
            // Reports the completed level once, since this block only runs while win is still
            // false.
            TalkingDataControl.onCompleted("" + GameData.guanID);
        }
    }

    void openWin1() {
        Time.timeScale = 1f;
        Music.Instance().playSound("Victory");
        jiantou.SetActive(false);
        LevelControl.isPause = true;
        // Whole seconds since Start, cut down to an int.
        time1 = (int)(DateTime.Now - dateTime).TotalSeconds;
        winStar = 1;
        // Types 0, 1 and 3 rate on time and health, for example 95 s at 0.9 health fails the 80 s
        // test but passes the 110 s one and earns 2 stars. Types 2, 4 and 5 rate on health alone,
        // and any other type stays at 1 star.
        switch(LevelControl.levelData.type) {
            case 0:
            case 1:
            case 3:
                if(time1 <= 80 && hp.fillAmount >= 0.8f) {
                    winStar = 3;
                } else {
                    if(time1 <= 110 && hp.fillAmount >= 0.5f) {
                        winStar = 2;
                    } else {
                        winStar = 1;
                    }
                }
                break;
            case 2:
            case 4:
            case 5:
                if(hp.fillAmount >= 0.8f) {
                    winStar = 3;
                }else {
                    if(hp.fillAmount >= 0.5f) {
                        winStar = 2;
                    } else {
                        winStar = 1;
                    }
                }
                break;
        }

        // Before guide progress 107 every win gets 3 stars, and the restart button is hidden with
        // the continue button centred in its place.
        if(GameData.guideProgress < 107) {
            winStar = 3;
            chongxinkaishi.SetActive(false);
            jixuyouxi.rectTransform.anchoredPosition = new Vector2(0, -195.7f);
        }

        winPanel.SetActive(true);
        // Reports at most one of the two grade tasks for each win.
        if(winStar == 2) {
            GameData.setRenwu(0, 1);//完成银质成绩评定
        } else if(winStar == 3) {
            GameData.setRenwu(1, 1);//完成金质成绩评定
        }

        //记录关卡通关等级
        if (GameData.guideProgress >= 107) {
            if(GameData.guanType == 0) {
                if(GameBean.levelBean[GameData.guanID].star < winStar) {
                    GameBean.levelBean[GameData.guanID].star = winStar;
                    // Raises the next level from a negative value to 0 the first time this level
                    // gains stars; the bound check keeps the last level from indexing past the
                    // list.
                    if(GameData.guanID < GameData.levelData.Count - 1 && GameBean.levelBean[GameData.guanID + 1].star < 0) {
                        GameBean.levelBean[GameData.guanID + 1].star = 0;
                    }
                }
            }else {
                if(GameBean.levelBean[GameData.guanID].starYX < winStar) {
                    GameBean.levelBean[GameData.guanID].starYX = winStar;
                    if(GameData.guanID < GameData.levelData.Count - 1 && GameBean.levelBean[GameData.guanID + 1].starYX < 0) {
                        GameBean.levelBean[GameData.guanID + 1].starYX = 0;
                    }
                }
            }
        }
        // The count-up step is one twentieth of the total with a minimum of 1, so a total of 15
        // climbs by 1 per frame.
        gold1 = GameRunSetting.getMoney();
        gold2 = 0;
        addGoldNum = gold1 / 20;
        if(addGoldNum < 1) {
            addGoldNum = 1;
        }
        // Hands the whole amount to Gold.Instance.setGold at once; the count-up in Update only
        // changes the text in winGold.
        Gold.Instance.setGold(gold1);
        

        // Saves after the stars and gold are set, before any panel that follows.
        SaveData.save();
        // The draw switch also shortens the pause before the stars appear from 1.5 s to 0.1 s.
        if(GameData.kaiguan_11 == 1) {
            Invoke("openWin2", 0.1f);
        } else {
            Invoke("openWin2", 1.5f);
        }
        
    }

    void openWin2() {
        // Starts the count-up in Update while showStar shows the stars.
        goldAdd = true;
        winObj.gameObject.SetActive(true);
        StartCoroutine(showStar());
        // During the guide the win opens offer 6 and skips both the gold round and the card draw.
        if (GameData.guideProgress < 107) {
            Libao.Instance.openLibao(6);
        }
        else {
            if (GameData.kaiguan_qiangjinbi_20 == 1) {
                openGold();
            }
            else {
                openWin3();
            }
        }
    }

    /// <summary>
    /// The card draw and the try-on offers for guanID 2 and 4 are checked separately, so both can
    /// open on the same win.
    /// </summary>
    void openWin3() {
        if(GameData.kaiguan_11 == 1) {
            openChoujiang();

        }
        if(MapHUDControl.isTryOn) {
            if(GameData.guanID == 2) {
                Libao.Instance.openLibao(2);
            } else if(GameData.guanID == 4) {
                Libao.Instance.openLibao(3);
            }
        }
    }

    /// <summary>
    /// 盗金币
    /// </summary>
    void openGold() {
        // Resets the round; the pointer tween then gives it 5 s before goldTimeEnd shows the
        // result.
        miao = SaveData.miao;
        dianjicishu = 0;
        endType = 0;
        goldPanel.SetActive(true);
        goldClose.SetActive(false);
        goldStr1.SetActive(true);
        goldStr2.SetActive(false);
        goldStr3.SetActive(false);
        goldLingqu.SetActive(true);
        goldQueding.SetActive(false);
        goldPrice.SetActive(false);
        goldNum = 0;
        goldNumText.text = "x" + 0;
        if(goldClose.activeSelf == false) {
            // goldClose was switched off just before this, so the pointer always starts its sweep
            // here.
            zhizhen.transform.DOLocalRotate(new Vector3(0, 0, -360), 5, RotateMode.FastBeyond360).OnComplete(goldTimeEnd);
        }
    }

    public void qiangjinbi() {
        // Each tap adds 50, so 12 taps show x600.
        goldNum += 50;
        goldNumText.text = "x" + goldNum;
        dianjicishu++;
        baojinbi.Play();
    }

    /// <summary>
    /// 盗金币结束
    /// </summary>
    void goldTimeEnd() {
        // A timed-out round offers the tapped gold; an early end shows a fixed amount together
        // with a price.
        if(endType == 0) {
            goldClose.SetActive(true);
            goldStr1.SetActive(false);
            goldStr2.SetActive(true);
            goldLingqu.SetActive(false);
            goldQueding.SetActive(true);
            goldNumText.text = "x" + goldNum;
        } else {
            goldClose.SetActive(true);
            goldStr1.SetActive(false);
            goldStr3.SetActive(true);
            goldLingqu.SetActive(false);
            goldQueding.SetActive(true);
            goldPrice.SetActive(true);
            goldNumText.text = "x" + 36000;
        }
    }

    public void buyGold() {
        if(endType == 0) {
            // Instance refers to this component once Awake has run, so this adds the tapped gold
            // to the player's total.
            GameData.gold += Instance.goldNum;
            GameData.Instance.openTips("金币+" + Instance.goldNum);
            closeGold();
        } else {
            // An early-ended round sells the fixed amount through billing item 3 instead of
            // granting gold.
            SdkControl.onBilling(3);
        }
    }

    public void closeGold() {
        goldPanel.SetActive(false);
        // After a win, closing the panel moves on to openWin3 and the possible card draw.
        if(win) {
            openWin3();
        }
    }

    IEnumerator showStar() {
        // Shows one star effect every 0.5 s, so starTexiao needs at least as many entries as
        // winStar.
        for(int a = 0; a < winStar; a++) {
            starTexiao[a].gameObject.SetActive(true);
            yield return new WaitForSeconds(0.5f);
        }
    }
    
    public void closeWin() {
        Music.Instance().playSound("UIButton");
        winPanel.SetActive(false);
    }

    public void openJinggao() {
        jinggao.SetActive(true);
        // Restarts the blink from frame 0 even while an earlier warning is still running.
        jinggaoTime = 0;
        if(GameData.guideProgress < 106) {
            StartCoroutine(GuideControl.Instance.showGuide(6));
        }
    }

    public  void openPlayerHit() {
        // When SdkControl.isPingShen is set, no hit flash is shown.
        if(SdkControl.isPingShen)
            return;
        playerhit.gameObject.SetActive(true);
        playerhit.color = new Color(1, 1, 1, 1);
        // Stops any running fade first, so each new hit starts again from fully opaque instead of
        // stacking tweens.
        playerhit.DOKill();
        playerhit.DOColor(Color.clear, 1);
    }

    public void openPlayerHpWarning() {
        playerHpWarning.gameObject.SetActive(true);
        playerHpWarning.color = new Color(1, 1, 1, 1);
        playerHpWarning.DOKill();
        playerHpWarning.DOColor(Color.clear, 1);
    }

    public void openPlayerHpBoxWarning(bool isShow) {
        if(isShow) {
            // Only starts the blink when the warning is hidden, so repeated calls do not restart
            // it; the loop fades to clear and back every 0.5 s until it is hidden.
            if(!playerHpBoxWarning.gameObject.activeSelf) {
                playerHpBoxWarning.gameObject.SetActive(isShow);
                playerHpBoxWarning.color = new Color(1, 1, 1, 1);
                playerHpBoxWarning.DOKill();
                playerHpBoxWarning.DOColor(Color.clear, 0.5f).SetLoops(-1, LoopType.Yoyo);
            }
        } else {
            if(playerHpBoxWarning != null && playerHpBoxWarning.gameObject.activeSelf) {
                playerHpBoxWarning.gameObject.SetActive(isShow);
            }
        }
    }

    public void openPlayerMissileBoxWarning(bool isShow) {
        if(isShow) {
            if(!playerMissileBoxWarning.gameObject.activeSelf) {
                playerMissileBoxWarning.gameObject.SetActive(isShow);
                playerMissileBoxWarning.color = new Color(1, 1, 1, 1);
                playerMissileBoxWarning.DOKill();
                playerMissileBoxWarning.DOColor(Color.clear, 0.5f).SetLoops(-1, LoopType.Yoyo);
            }
        } else {
            // Hiding only happens when the warning is currently active.
            if(playerMissileBoxWarning.gameObject.activeSelf) {
                playerMissileBoxWarning.gameObject.SetActive(isShow);
            }
        }
    }

    void jinggaoUpdata() {
        // Toggles the warning every 20 frames and stops at frame 200, so it toggles ten times and
        // is then forced off.
        if(jinggaoTime > -1) {
            jinggaoTime++;
            if(jinggaoTime % 20 == 0) {
                if(jinggao.activeSelf) {
                    jinggao.SetActive(false);
                } else {
                    jinggao.SetActive(true);
                }
            }
            if(jinggaoTime >= 200) {
                jinggaoTime = -1;
                jinggao.SetActive(false);
            }
        }
    }

    public void openLose(int type) {
        // A win blocks the loss; otherwise the level pauses and the fail sound plays.
        if(win) {
            return;
        }
        Music.Instance().playSound("Fail");
        LevelControl.isPause = true;
        jiantou.SetActive(false);
        // Type 0 offers revival first; any other type goes straight to the lose panel and fills in
        // its contents 0.5 s later.
        if(type == 0) {
            openFuhuo();
        }else {
            losePanel.SetActive(true);
            Invoke("openLose1", 0.5f);
        }
        // Set on both paths, so openWin stays blocked until fuhuo clears it.
        lose = true;
        TalkingDataControl.onFailed("" + GameData.guanID, "角色死亡");
    }

    public void closeLose() {
        Music.Instance().playSound("UIButton");
        losePanel.SetActive(false);
        loseObj.gameObject.SetActive(false);
    }

    void openLose1() {
        loseObj.gameObject.SetActive(true);
        if(GameData.kaiguan_8 == 1) {
            // With kaiguan_8 set, offer 3 comes first when skin 2 is not owned; offer 2 opens only
            // when skin 2 is owned and skin 1 is not.
            if(GameBean.pifuBean[2].yongyou == 0) {
                Libao.Instance.openLibao(3);
            }else if(GameBean.pifuBean[1].yongyou == 0) {
                Libao.Instance.openLibao(2);
            }
        }
    }

    public void openFuhuo() {
        fuhuoPanel.SetActive(true);
    }

    public void closeFuhuo() {
        // Declining revival continues with the type 1 loss.
        fuhuoPanel.SetActive(false);
        openLose(1);
    }

    public void openTuichu() {
        tuichuPanel.SetActive(true);
    }

    public void closeTuichu() {
        tuichuPanel.SetActive(false);
    }

    public void backMap() {
        // Leaving is blocked before guide step 106, goes to the lobby at exactly 106, and goes to
        // the map after that.
        if(GameData.guideProgress < 106) {
            GameData.Instance.openTips("新手教学关，无法退出游戏");
        }else if(GameData.guideProgress == 106) {
            backLobby();
        }else {
            Music.Instance().playSound("UIButton");
            LoadLevel.loadLevel(LoadLevel.SceneName.MapHUD.ToString());
            // Clears the pause flag that the win, lose and pause panels set.
            LevelControl.isPause = false;
        }
    }

    //返回大厅
    public void backLobby() {
        Music.Instance().playSound("UIButton");
        LoadLevel.loadLevel(LoadLevel.SceneName.LobbyHUD.ToString());
        LevelControl.isPause = false;
    }

    public void backLobbyUp() {
        // Sets LobbyHUDControl.up before the lobby scene loads.
        LobbyHUDControl.up = true;
        Music.Instance().playSound("UIButton");
        LoadLevel.loadLevel(LoadLevel.SceneName.LobbyHUD.ToString());
        LevelControl.isPause = false;
    }

    //重新开始
    public void chonglai() {
        Music.Instance().playSound("UIButton");
        // Builds the scene name from the chapter and the level within it: zhangID 1 with guanID 14
        // loads "Level1_2".
        LoadLevel.loadLevel("Level" + GameData.zhangID + "_" + GameData.guanID % 12);
        LevelControl.isPause = false;
    }

    public void openShop(int id) {
    }

    public void openNext(TweenCallback action) {
        FrontBack.SetActive(true);
        // Slides the transition cover to -800 over 0.5 s and runs the callback when it arrives.
        FrontBack.GetComponent<RectTransform>().DOAnchorPosY(-800, 0.5f).SetEase(Ease.OutQuart).OnComplete(
            action);
    }

    public void closeNext() {
        // Calls setPassDoor before the cover slides back to 10; closeNextFinish hides it when the
        // slide ends.
        LevelControl.Instance.playerObj.setPassDoor();
        FrontBack.GetComponent<RectTransform>().DOAnchorPosY(10, 0.5f).SetEase(Ease.OutQuart).OnComplete(
            closeNextFinish);
    }

    void closeNextFinish() {
        FrontBack.SetActive(false);
    }

    /// <summary>
    /// Each pack costs diamonds and adds 5 items: id 0 costs 300 for item 0, id 1 costs 400 for
    /// item 2 and id 2 costs 500 for item 1. Too few diamonds opens the diamond offer and leaves
    /// everything unchanged.
    /// </summary>
    public void buyItem(int id) {
        switch(id) {
            case 0:
                if(GameData.diamond >= 300) {
                    GameData.diamond -= 300;
                    GameData.itemData[0].num += 5;
                    // The tip is the item's name with 5 appended.
                    GameData.Instance.openTips(GameData.itemData[0].name + 5);
                    setItemNum();
                    SaveData.save();
                } else {
                    GameData.openDiamond();
                }
                break;
            case 1:
                if(GameData.diamond >= 400) {
                    GameData.diamond -= 400;
                    GameData.itemData[2].num += 5;
                    GameData.Instance.openTips(GameData.itemData[2].name + 5);
                    setItemNum();
                    SaveData.save();
                } else {
                    GameData.openDiamond();
                }
                break;
            case 2:
                if(GameData.diamond >= 500) {
                    GameData.diamond -= 500;
                    GameData.itemData[1].num += 5;
                    GameData.Instance.openTips(GameData.itemData[1].name + 5);
                    setItemNum();
                    SaveData.save();
                } else {
                    GameData.openDiamond();
                }
                break;
        }
    }

    public void fuhuo() {
        // Pays the revival price in diamonds and brings the arrow back for level types 1 and 3.
        if(GameData.diamond >= GameData.fuhuoPrice) {
            if(LevelControl.levelData.type == 1 || LevelControl.levelData.type == 3) {
                jiantou.SetActive(true);
            }
            GameData.diamond -= GameData.fuhuoPrice;
            GameData.setChengjiu(5, 1, 0);
            LevelControl.Instance.playerObj.newLife();
            fuhuoPanel.SetActive(false);
            // In map mode 4 with the timer at or below zero, revival resets the timer to 60 and
            // sets isRun again.
            if(LevelControl.Instance.mapMode == 4 && LevelControl.Instance.mapTime <= 0) {
                LevelControl.Instance.mapTime = 60;
                LevelControl.Instance.isRun = true;
            }
            // Clearing lose lets a later openWin go through.
            lose = false;
            SaveData.save();
        } else {
            GameData.openDiamond();
        }
    }

    //抽奖
    int choujiangID1 = -1;
    int choujiangID2 = -1;
    bool isClick = false;
    public void openChoujiang() {
        // Pauses the level while the draw panel is open.
        LevelControl.isPause = true;
        choujiangID1 = -1;
        choujiangID2 = -1;
        xuanzhuan = -1;
        choujiangPanel.SetActive(true);
        choujiangObj.localScale = Vector3.zero;
        choujiangObj.DOScale(1f, 0.3f).SetEase(Ease.OutBounce);
        // Cards cannot be picked until 2 s after the panel opens.
        Invoke("setChouquClick", 2);
        isClick = false;
    }

    public void closeChoujiang() {
        Music.Instance().playSound("UIButton");
        // After the panel shrinks, closeChoujiang1 hides it and calls openWin(0).
        choujiangObj.DOScale(0, 0.3f).SetEase(Ease.InBack).OnComplete(closeChoujiang1);
    }

    void closeChoujiang1() {
        choujiangPanel.SetActive(false);
        // win is already true at this point, so this does not restart the win chain; it only
        // repeats uiOut, setWin and the game state.
        openWin(0);
    }

    public void chouqu(int id) {
        // Clicks before unlock and every click after the first pick are ignored.
        if (!isClick) {
            return;
        }
        if(choujiangID1 > -1) {
            return;
        }
        choujiangID1 = id;
        // Turns the picked card to its back face right away; openAllKapai reveals it 1 s later.
        fanpai2[id].SetActive(true);
        choujiangItem[id].sprite = choujiangkapai[2];
        // The table is filled before addJiangli reads it, so the pick's reward is set at this
        // point.
        randItem(0, id);
        // The picked card is the player's; buyOk grants the other five.
        addJiangli(id);
        SaveData.save();

        // Draws again until it differs from the pick; each draw has a 5 in 6 chance to succeed.
        while(true) {
            choujiangID2 = rand.Next(0, 6);
            if(choujiangID2 != choujiangID1) {
                break;
            }
        }
        // The calls with type 1 and type 2 fill the same fixed table as the first call.
        randItem(1, choujiangID2);

        for(int a = 0; a < 6; a++) {
            if(a != choujiangID1 && a != choujiangID2) {
                randItem(2, a);
            }
        }

        Invoke("openAllKapai", 1f);
    }

    void setChoujiangItem(int type,int id) {
        // Type 0 shows the picked card with sprite 0 and hides fanpai2; type 1 shows each other
        // card with sprite 1 and hides fanpai1.
        if(type == 0) {
            fanpai2[id].SetActive(false);
            choujiangItem[id].sprite = choujiangkapai[0];
        } else {
            fanpai1[id].SetActive(false);
            choujiangItem[id].sprite = choujiangkapai[1];
        }
        choujiangIcon[id].gameObject.SetActive(true);
        choujiangIcon[id].sprite = choujiangIconSprite[zhongjiangType[id]];
        // Codes 0 to 4 show the icon at full scale and the gun and skin codes 5 to 22 at 0.6;
        // SetNativeSize sets the icon's size to its sprite.
        switch(zhongjiangType[id]) {
            case 0:
            case 1:
                choujiangIcon[id].transform.localScale = new Vector2(1f,1f);
                choujiangIcon[id].SetNativeSize();
                break;
            case 2:
            case 3:
            case 4:
                choujiangIcon[id].transform.localScale = new Vector2(1f, 1f);
                choujiangIcon[id].SetNativeSize();
                break;
            case 5:
            case 6:
            case 7:
            case 8:
            case 9:
            case 10:
            case 11:
            case 12:
            case 13:
            case 14:
            case 15:
            case 16:
            case 17:
            case 18:
            case 19:
            case 20:
                choujiangIcon[id].transform.localScale = new Vector2(0.6f, 0.6f);
                choujiangIcon[id].SetNativeSize();
                break;
            case 21:
            case 22:
                choujiangIcon[id].transform.localScale = new Vector2(0.6f, 0.6f);
                choujiangIcon[id].SetNativeSize();
                break;
        }
        choujiangNum[id].gameObject.SetActive(true);
        choujiangNum[id].text = "x" + zhongjiangNum[id];
    }

    void openAllKapai() {
        // Reveals the picked card and turns the other five face down with sprite 2; openAllItem
        // reveals them 1 s later.
        setChoujiangItem(0, choujiangID1);
        for(int a = 0; a < 6; a++) {
            if(a != choujiangID1) {
                choujiangItem[a].sprite = choujiangkapai[2];
                fanpai1[a].SetActive(true);
            }
        }
        Invoke("openAllItem", 1f);
    }

    void openAllItem() {
        for(int a = 0; a < 6; a++) {
            if(a != choujiangID1) {
                setChoujiangItem(1, a);
            }
        }

        // E_X 新手引导 -> 
        if (xuanzhuan > -1) {
            guang[xuanzhuan].gameObject.SetActive(true);
        }
        choujiangXuanze.SetActive(false);
        choujiangClose.SetActive(true);
        quanbugoumaiPrice.gameObject.SetActive(true);
        quanbugoumaiPrice.color = GameData.getColor();
        // kaiguan_1 decides whether the player sees the buy-all button or the claim-all button.
        if (GameData.kaiguan_1 == 1) {
            quanbugoumai.SetActive(true);
        } else {
            quanbulingqu.SetActive(true);
        }

    }
    /**
     * 0-金币
     * 1-钻石
     * 2-生命药剂
     * 3-能量瓶
     * 4-手雷
     * 5-反钩枪
     * 6-榴弹发射枪
     * 7-光能枪
     * 8-烈焰喷喷枪
     * 9-寒冰枪
     * 10-雷电枪
     * 11-神圣枪
     * 12-腐蚀枪
     * 13-毒气枪
     * 14-重机枪
     * 15-火箭筒
     * 16-火焰喷栓枪
     * 17-电磁枪
     * 18-激光枪
     * 19-太空步枪
     * 20-死亡激光枪
     * 21-白扇
     * 22-白扇
     * */
    void randItem(int type, int id) {
        // Fills the same fixed six-slot table on every call, and neither argument changes the
        // result: slot 0 gives 100 gold, slot 1 10 diamonds, slots 2 to 4 two of each item, and
        // slot 5 200 gold.
        zhongjiangType[0] = 0;
        zhongjiangNum[0] = 100;
        zhongjiangType[1] = 1;
        zhongjiangNum[1] = 10;
        zhongjiangType[2] = 2;
        zhongjiangNum[2] = 2;
        zhongjiangType[3] = 3;
        zhongjiangNum[3] = 2;
        zhongjiangType[4] = 4;
        zhongjiangNum[4] = 2;
        zhongjiangType[5] = 0;
        zhongjiangNum[5] = 200;
    }

    public void buyAll() {
        // Only starts billing item 14; buyOk is the method that grants the cards.
        SdkControl.onBilling(14);
        Debug.Log("全部购买");
    }
    
    public void buyOk() {
        // Grants the five cards that were not picked, then saves and closes the draw, which leads
        // back into openWin.
        for(int a = 0; a < 6; a++) {
            if(a != choujiangID1) {
                addJiangli(a);
            }
        }
        GameData.Instance.openTips("奖励已全部获取");
        SaveData.save();
        closeChoujiang();
    }

    //发放第id张牌的奖励
    void addJiangli(int id) {
        // Codes 2, 3 and 4 add to items 0, 1 and 2. Gun codes map to qiangxieBean at the code
        // minus 4, so code 7 unlocks entry 3, and skin codes 21 and 22 unlock pifuBean entries 1
        // and 2.
        switch(zhongjiangType[id]) {
            case 0:
                Gold.Instance.setGold(zhongjiangNum[id]);
                break;
            case 1:
                Diamond.Instance.setDiamond(zhongjiangNum[id]);
                break;
            case 2:
                GameData.itemData[0].num += zhongjiangNum[id];
                break;
            case 3:
                GameData.itemData[1].num += zhongjiangNum[id];
                break;
            case 4:
                GameData.itemData[2].num += zhongjiangNum[id];
                break;
            case 5:
            case 6:
            case 7:
            case 8:
            case 9:
            case 10:
            case 11:
            case 12:
            case 13:
            case 14:
            case 15:
            case 16:
            case 17:
            case 18:
            case 19:
            case 20:
                GameBean.qiangxieBean[zhongjiangType[id] - 4].yongyou = 1;
                GameBean.qiangxieBean[zhongjiangType[id] - 4].isNew = 1;
                break;
            case 21:
            case 22:
                GameBean.pifuBean[zhongjiangType[id] - 20].yongyou = 1;
                GameBean.pifuBean[zhongjiangType[id] - 20].isNew = 1;
                break;
        }
    }

    public void huanqiang() {
        LevelControl.Instance.playerObj.changeGun();
    }

    public void setChouquClick() {
        // Called by Invoke 2 s after openChoujiang to allow a pick.
        isClick = true;
    }

    public void setYinyue() {
        GameData.setYinyue(yinyue);
    }

    public void setYinxiao() {
        GameData.setYinxiao(yinxiao);
    }

    public void openShouleiLibao() {
        shouleiLibao.SetActive(true);

        
    }

    public void openYiliaobaoLibao() {
        yiliaobaoLibao.SetActive(true);
    }

    public void openZhiyuanbaoLibao() {
        // Sets yindaoID to 3 before the support-pack offer opens, whichever of the two offers the
        // switch picks.
        yindaoID = 3;
        if (GameData.kaiguan_moni1_17 == 1) {
            Libao.Instance.openLibao(4);
        }
        else {
            zhiyuanbaoLibao.SetActive(true);
        }
    }

    public void buyShouleiLibao() {
        shouleiLibao.SetActive(false);
        // Adds one grenade, then starts the dialog for offer 0. When the dialog finishes, a click
        // prompt points at the grenade button, and when that is done, player input comes back.
        GameData.itemData[2].num++;
        setItemNum();

        ScenarioDele ex = new ScenarioDele(() => {
            LevelControl.Instance.playerObj.setETCInPut(true);
        });

        ScenarioDele ew = new ScenarioDele(()=> {
            ScenarioManager._Instance.ShowClickScenario(_instance.guide_ShouLei, ex);
        });

        ScenarioManager._Instance.ShowDialogScenario(0, ew);

        // Calls addEnemyStudy_Tank on the player object after the guide starts.
        LevelControl.Instance.playerObj.addEnemyStudy_Tank();
    }

    public void buyYiliaobaoLibao() {
        yiliaobaoLibao.SetActive(false);
        GameData.itemData[0].num++;
        setItemNum();
        // With kaiguan_moni1_17 set, buying the medkit pack opens offer 4 instead of the medkit
        // guide.
        if (GameData.kaiguan_moni1_17 == 1) {
            yindaoID = 1;
            Libao.Instance.openLibao(4);
        }
        else {
            // Calls setHit_100 with -20 before dialog 1 starts; that dialog leads to the click
            // prompt on the medkit button.
            LevelControl.Instance.playerObj.setHit_100(-20, 0, null);

            ScenarioDele ex = new ScenarioDele(() => {
                LevelControl.Instance.playerObj.setETCInPut(true);
            });

            ScenarioDele ew = new ScenarioDele(() => {
                ScenarioManager._Instance.ShowClickScenario(_instance.guide_YinLiaoBao, ex);
            });

            ScenarioManager._Instance.ShowDialogScenario(1, ew);
        }
    }
    
    public void buyZhiyuanbaoLibao() {
        zhiyuanbaoLibao.SetActive(false);
        // Adds one support pack, then runs dialog 2 and the click prompt on its button, in the
        // same way as the grenade pack.
        GameData.itemData[1].num++;
        setItemNum();

        ScenarioDele ex = new ScenarioDele(() => {
            LevelControl.Instance.playerObj.setETCInPut(true);
        });

        ScenarioDele ew = new ScenarioDele(() => {
            ScenarioManager._Instance.ShowClickScenario(_instance.guide_ZhiYuanBao, ex);
        });

        ScenarioManager._Instance.ShowDialogScenario(2, ew);
    }
}
