/*
 * Drives a panel listing 17 items. Each item's ownership, level (0 to 5) and slot flag live in
 * GameBean.qiangxieBean, and its prices and stats come from GameData.qiangxieData. Start builds
 * one row per item through GetQiangxiePrefab, then fills the two slot displays, the total power
 * and the markers. OpenQiangxiePanel slides the panel in for slot 0 or 1, selects that slot's item
 * through tab, and sets a scrollbar target that Update eases toward. The button handlers change
 * state, redraw through showUpdata, setHongdian, setPower and setZhuangbeiStar, and save; they
 * need qiangxieID to hold a valid index first.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class QiangxieScript : MonoBehaviour
{
		/// <summary>
		/// Set in Awake to the scene component; Instance returns it.
		/// </summary>
		private static QiangxieScript _instance;

		public GameObject qiangxiePanel;

		public GameObject qiangxiePrefab;

		public Transform qiangxiePrefabParent;

		/// <summary>
		/// Index of the item currently shown in the detail area; -1 means none, so the first tab
		/// call never hits its early return.
		/// </summary>
		public int qiangxieID = -1;

		/// <summary>
		/// True while the panel is slid in; OpenQiangxiePanel only plays the slide-in tween when
		/// this is false.
		/// </summary>
		public bool isQianxiePanle;

		public Image shanghaiTiao;

		public Image danrongTiao;

		public Text shanghai;

		public Text danrong;

		public Text texing;

		public Text power;

		public Sprite[] upTypeSprite;

		public Image upType;

		public Text upPrice;

		public Sprite[] goumaiSprite;

		public Sprite[] yijianmanjiSprite;

		public Image goumai;

		public Image buyType;

		public Text buyPrice;

		public GameObject zhuangbei;

		public GameObject shengji;

		public Image yijianmanji;

		public Text yijianmanjiPrice;

		public GameObject yimanji;

		public GameObject shou;

		public Scrollbar scrollbar;

		/// <summary>
		/// Scrollbar target for Update to approach; -1 is the idle sentinel, reset once the target
		/// is reached.
		/// </summary>
		private float value = -1f;

		public Sprite[] qiangNameSprite;

		public Sprite[] qiangIconSprite;

		/// <summary>
		/// Per-row objects filled by GetQiangxiePrefab, indexed by item ID 0 to 16; they stay null
		/// until it runs.
		/// </summary>
		private GameObject[] xuanzhong;

		private Image[] qiangName;

		private Image[] qiangIcon;

		/// <summary>
		/// Star objects per item, [item, star] with five stars per item; star j is lit when j &lt;
		/// that item's level.
		/// </summary>
		private GameObject[,] xx;

		private GameObject[] hongdian;

		public Sprite[] zhuangbeixuanzhong;

		public Image qiang1;

		public Image qiang2;

		public GameObject qiang1hongdian;

		public GameObject qiang2hongdian;

		public Image qiang1Icon;

		public Image qiang2Icon;

		public GameObject[] qiang1xx;

		public GameObject[] qiang2xx;

		public GameObject qiang2xxObj;

		public GameObject qiang2weizhuangbei;

		public Text powerAll;

		/// <summary>
		/// Slot (0 or 1) the panel was opened for; zhuangbeiqiang writes into GameData.zhuangbei at
		/// this index.
		/// </summary>
		private int qiangxiePanelID;

		public GameObject showPlayer;

		/// <summary>
		/// Scrollbar target per item ID, one entry for each of the 17 rows, falling from 1 for item
		/// 0 to 0 for the last two.
		/// </summary>
		private float[] qiangValue = new float[] {
			1f,
			0.988928f,
			0.9181956f,
			0.8458458f,
			0.773509f,
			0.7007729f,
			0.6274388f,
			0.5624833f,
			0.4894083f,
			0.4177385f,
			0.3495505f,
			0.2778411f,
			0.2069805f,
			0.1353818f,
			0.06510404f,
			0f,
			0f
		};

		public static QiangxieScript Instance {
				get {
						if (_instance == null) {
								_instance = new QiangxieScript ();
						}
						return _instance;
				}
		}

		public void Awake ()
		{
				_instance = this;
		}

		private void Start ()
		{
				// Parks the panel at x = -854, the same off-screen position CloseQiangxiePanel
				// tweens back to.
				qiangxiePanel.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (-854f, 0f);
				// The row arrays must exist before setHongdian below runs, or it returns early.
				GetQiangxiePrefab ();
				// Sprite index 0 or 1 for both purchase buttons is chosen by the
				// GameData.kaiguan_1 flag.
				if (GameData.kaiguan_1 == 1) {
						goumai.sprite = goumaiSprite [0];
						yijianmanji.sprite = yijianmanjiSprite [0];
				} else {
						goumai.sprite = goumaiSprite [1];
						yijianmanji.sprite = yijianmanjiSprite [1];
				}
				yijianmanjiPrice.color = GameData.getColor ();
				if (GameData.kaiguan_moni1_17 == 1 || GameData.kaiguan_moni2_18 == 1) {
						shou.SetActive (true);
				} else {
						shou.SetActive (false);
				}
				// Clears the selection so the first tab call always refreshes.
				qiangxieID = -1;
				// Slot 0 is read without a -1 check, so it must always hold a valid item ID; slot
				// 1 uses -1 for empty.
				qiang1Icon.sprite = qiangIconSprite [GameData.zhuangbei [0]];
				setZhuangbeiStar (0, GameData.zhuangbei [0]);
				if (GameData.zhuangbei [1] > -1) {
						qiang2weizhuangbei.SetActive (false);
						qiang2Icon.gameObject.SetActive (true);
						qiang2Icon.sprite = qiangIconSprite [GameData.zhuangbei [1]];
						setZhuangbeiStar (1, GameData.zhuangbei [1]);
				} else {
						qiang2Icon.gameObject.SetActive (false);
						qiang2xxObj.SetActive (false);
						qiang2weizhuangbei.SetActive (true);
				}
				setPower ();
				setHongdian ();
		}

		/// <summary>
		/// Moves the scrollbar 0.1 per frame toward value, then snaps and clears it. Example: from
		/// 1 toward 0.7007729 (item 5) it steps 0.9, 0.8, 0.7; 0.7 is at or below the target, so it
		/// snaps to 0.7007729 and value becomes -1.
		/// </summary>
		private void Update ()
		{
				if (this.value > -1f) {
						if (this.scrollbar.value > this.value) {
								this.scrollbar.value -= 0.1f;
								if (this.scrollbar.value <= this.value) {
										this.scrollbar.value = value;
										this.value = -1f;
								}
						}
						// After the first branch clears value to -1 this test fails, since a
						// scrollbar value is never below 0.
						if (this.scrollbar.value < this.value) {
								this.scrollbar.value += 0.1f;
								if (this.scrollbar.value >= this.value) {
										this.scrollbar.value = value;
										this.value = -1f;
								}
						}
				}
		}

		/// <summary>
		/// Selects an item for the detail area and for the weapon shown on the preview and in-level
		/// players; repeated calls with the same ID do nothing.
		/// </summary>
		public void tab (int id)
		{
				if (this.qiangxieID == id) {
						return;
				}
				// Resets the lobby player model to the entry in slot index 2 before the gun is
				// swapped.
				LobbyPlayer.Instance.ChangePlayer (GameData.zhuangbei [2]);
				
				// The level player exists only in some scenes, so the gun change is skipped when
				// it is null.
				if (LevelControl.Instance.playerObj != null) {
						LevelControl.Instance.playerObj.changeGunID_Item (id);
				}
				this.qiangxieID = id;
				this.showUpdata ();
		}

		/// <summary>
		/// Buys the selected item only if it is not yet owned. buyType 0 charges gold and any other
		/// value charges diamonds. When the balance is short it opens the matching top-up screen
		/// instead, and nothing changes.
		/// </summary>
		public void buy ()
		{
				if (GameBean.qiangxieBean[this.qiangxieID].yongyou == 0) {
						Music.Instance ().playSound ("UIButton");
						if (GameData.qiangxieData [this.qiangxieID].buyType == 0) {
								if (GameData.gold >= GameData.qiangxieData [this.qiangxieID].buyPrice) {
										// The charge is applied before ownership is set and saved,
										// so one saved state holds both changes.
										Gold.Instance.setGold (-GameData.qiangxieData [this.qiangxieID].buyPrice);
										GameBean.qiangxieBean[this.qiangxieID].yongyou = 1;
										SaveData.save ();
										this.showUpdata ();
										this.setHongdian ();
										GameData.setChengjiu(12, 1, 0);
								} else {
										GameData.openGold ();
								}
						} else {
								if (GameData.diamond >= GameData.qiangxieData [this.qiangxieID].buyPrice) {
										Diamond.Instance.setDiamond (-GameData.qiangxieData [this.qiangxieID].buyPrice);
										GameBean.qiangxieBean[this.qiangxieID].yongyou = 1;
										SaveData.save ();
										this.showUpdata ();
										this.setHongdian ();
										GameData.setChengjiu(12, 1, 0);
								} else {
										GameData.openDiamond ();
								}
						}
				}
		}

		/// <summary>
		/// Equips the selected item into qiangxiePanelID's slot. The previous occupant's flag is
		/// cleared first so that only the new item is marked for that slot.
		/// </summary>
		public void zhuangbeiqiang ()
		{
				Music.Instance ().playSound ("UIButton");
				if (GameData.zhuangbei [this.qiangxiePanelID] > -1) {
						GameBean.qiangxieBean [GameData.zhuangbei [this.qiangxiePanelID]].zhuangbei = 0;
				}
				GameData.zhuangbei [this.qiangxiePanelID] = this.qiangxieID;
				GameBean.qiangxieBean[this.qiangxieID].zhuangbei = 1;
				if (this.qiangxiePanelID == 0) {
						this.qiang1Icon.sprite = this.qiangIconSprite [this.qiangxieID];
						// Punch effect: the icon starts at scale 3 and bounces down to 0.7 over
						// 0.3 seconds.
						this.qiang1Icon.transform.localScale = new Vector2 (3f, 3f);
						this.qiang1Icon.transform.DOScale (0.7f, 0.3f).SetEase (Ease.OutBounce);
				} else {
						// Equipping into slot 1 can advance the guide from step 108, checked after
						// 0.1 seconds.
						Invoke ("addYindao1", 0.1f);
						this.qiang2weizhuangbei.SetActive (false);
						qiang2Icon.gameObject.SetActive(true);
						this.qiang2Icon.sprite = this.qiangIconSprite [this.qiangxieID];
						this.qiang2Icon.transform.localScale = new Vector2 (3f, 3f);
						this.qiang2Icon.transform.DOScale (0.7f, 0.3f).SetEase (Ease.OutBounce);
				}
				this.setZhuangbeiStar (this.qiangxiePanelID, GameData.zhuangbei [this.qiangxiePanelID]);
				this.setHongdian ();
				this.setPower ();
				this.showUpdata ();
				SaveData.save ();
		}

		/// <summary>
		/// Raises the selected item's level by one, up to 5, paying upPrice[current level] in gold
		/// when upPriceType is 0 and in diamonds otherwise.
		/// </summary>
		public void up ()
		{
				if (GameBean.qiangxieBean[this.qiangxieID].lv < 5) {
						if (GameData.qiangxieData [this.qiangxieID].upPriceType == 0) {
								if (GameData.gold >= GameData.qiangxieData [this.qiangxieID].upPrice [GameBean.qiangxieBean[this.qiangxieID].lv]) {
										Gold.Instance.setGold (-GameData.qiangxieData [this.qiangxieID].upPrice [GameBean.qiangxieBean[this.qiangxieID].lv]);
										// The star is lit at the old level index before the
										// increment; for example level 2 lights star 2 (the third)
										// and the level becomes 3.
										this.xx [this.qiangxieID, GameBean.qiangxieBean[this.qiangxieID].lv].SetActive (true);
										GameBean.qiangxieBean[this.qiangxieID].lv++;
										// Only this gold path schedules the guide step that moves
										// progress from 109 to 1000.
										Invoke ("addYindao2", 0.1f);
										SaveData.save ();
										this.showUpdata ();
										this.setHongdian ();
										this.setPower ();
										// Only the slot holding this item gets its star row
										// redrawn.
										if (this.qiangxieID == GameData.zhuangbei [0]) {
												this.setZhuangbeiStar (0, this.qiangxieID);
										} else {
												if (this.qiangxieID == GameData.zhuangbei [1]) {
														this.setZhuangbeiStar (1, this.qiangxieID);
												}
										}
										Music.Instance ().playSound ("LevelUp");
										GameData.setRenwu(2, 1);
										GameData.setChengjiu(14, 1, 0);
								} else {
										GameData.openGold ();
								}
						} else {
								if (GameData.diamond >= GameData.qiangxieData [this.qiangxieID].upPrice [GameBean.qiangxieBean[this.qiangxieID].lv]) {
										Diamond.Instance.setDiamond (-GameData.qiangxieData [this.qiangxieID].upPrice [GameBean.qiangxieBean[this.qiangxieID].lv]);
										this.xx [this.qiangxieID, GameBean.qiangxieBean[this.qiangxieID].lv].SetActive (true);
										GameBean.qiangxieBean[this.qiangxieID].lv++;
										SaveData.save ();
										this.showUpdata ();
										this.setHongdian ();
										this.setPower ();
										if (this.qiangxieID == GameData.zhuangbei [0]) {
												this.setZhuangbeiStar (0, this.qiangxieID);
										} else {
												if (this.qiangxieID == GameData.zhuangbei [1]) {
														this.setZhuangbeiStar (1, this.qiangxieID);
												}
										}
										Music.Instance ().playSound ("LevelUp");
										GameData.setRenwu(2, 1);
										GameData.setChengjiu(14, 1, 0);
								} else {
										GameData.openDiamond ();
								}
						}
				}
		}

		/// <summary>
		/// Starts billing request 12; the level is not changed here.
		/// </summary>
		public void yijianmanjiButton ()
		{
				Music.Instance ().playSound ("UIButton");
				SdkControl.onBilling (12);
		}

		/// <summary>
		/// Sets the selected item straight to level 5 and lights all five stars; it does no balance
		/// check or charge of its own.
		/// </summary>
		public void yijianmanjiOK ()
		{
				for (int i = 0; i < 5; i++) {
						this.xx [this.qiangxieID, i].SetActive (true);
				}
				GameBean.qiangxieBean[this.qiangxieID].lv = 5;
				SaveData.save ();
				this.showUpdata ();
				this.setHongdian ();
				this.setPower ();
				if (this.qiangxieID == GameData.zhuangbei [0]) {
						this.setZhuangbeiStar (0, this.qiangxieID);
				} else {
						if (this.qiangxieID == GameData.zhuangbei [1]) {
								this.setZhuangbeiStar (1, this.qiangxieID);
						}
				}
				Music.Instance ().playSound ("LevelUp");
				GameData.setRenwu(2, 1);
				GameData.setChengjiu(14, 1, 0);
		}

		/// <summary>
		/// Redraws the detail area for qiangxieID. It clears all 17 selection frames and then shows
		/// one, so qiangxieID must be 0 to 16.
		/// </summary>
		private void showUpdata ()
		{
				for (int i = 0; i < 17; i++) {
						this.xuanzhong [i].SetActive (false);
				}
				this.xuanzhong [this.qiangxieID].SetActive (true);
				this.goumai.gameObject.SetActive (false);
				this.zhuangbei.SetActive (false);
				this.shengji.SetActive (false);
				this.yijianmanji.gameObject.SetActive (false);
				this.yimanji.SetActive (false);
				this.shanghai.text = (GameData.qiangxieData [this.qiangxieID].att [GameBean.qiangxieBean[this.qiangxieID].lv]).ToString ();
				this.danrong.text = (GameData.qiangxieData [this.qiangxieID].zidanMax [GameBean.qiangxieBean[this.qiangxieID].lv]).ToString ();
				this.texing.text = string.Empty + GameData.qiangxieData [this.qiangxieID].texing;
				this.power.text = "战斗力：" + GameData.qiangxieData [this.qiangxieID].power [GameBean.qiangxieBean[this.qiangxieID].lv];
				// Both bars show level / 5, for example level 3 fills 0.6 over 0.2 seconds.
				this.shanghaiTiao.DOFillAmount (GameBean.qiangxieBean[this.qiangxieID].lv / 5f, 0.2f);
				this.danrongTiao.DOFillAmount (GameBean.qiangxieBean[this.qiangxieID].lv / 5f, 0.2f);
				// Choice of action button: unowned shows buy, owned but unequipped shows equip,
				// equipped below level 5 shows upgrade and max-level, and level 5 shows the maxed
				// marker.
				if (GameBean.qiangxieBean[this.qiangxieID].yongyou == 0) {
						this.goumai.gameObject.SetActive (true);
						this.buyType.sprite = this.upTypeSprite [GameData.qiangxieData [this.qiangxieID].buyType];
						this.buyPrice.text = (GameData.qiangxieData [this.qiangxieID].buyPrice).ToString ();
				} else {
						if (GameBean.qiangxieBean[this.qiangxieID].zhuangbei == 0) {
								this.zhuangbei.SetActive (true);
						} else {
								if (GameBean.qiangxieBean[this.qiangxieID].lv < 5) {
										this.shengji.SetActive (true);
										this.yijianmanji.gameObject.SetActive (true);
										this.upType.sprite = this.upTypeSprite [GameData.qiangxieData [this.qiangxieID].upPriceType];
										this.upPrice.text = (GameData.qiangxieData [this.qiangxieID].upPrice [GameBean.qiangxieBean[this.qiangxieID].lv]).ToString ();
								} else {
										this.yimanji.SetActive (true);
								}
						}
				}
		}

		/// <summary>
		/// Shows upgrade markers on the two slot buttons and on each row wherever the owned item is
		/// below level 5 and the balance in its price currency covers the next upgrade.
		/// </summary>
		public void setHongdian ()
		{
				// Until GetQiangxiePrefab has built the rows there is nothing to update, so an
				// early call exits here.
				if (this.hongdian == null) {
						return;
				}
				this.qiang1hongdian.SetActive (false);
				this.qiang2hongdian.SetActive (false);
				// Slot checks skip -1, which marks an empty slot.
				if (GameData.zhuangbei [0] > -1) {
						if (GameBean.qiangxieBean[GameData.zhuangbei[0]].lv < 5) {
								if (GameData.qiangxieData [GameData.zhuangbei [0]].upPriceType == 0) {
										if (GameData.gold >= GameData.qiangxieData [GameData.zhuangbei [0]].upPrice[GameBean.qiangxieBean[GameData.zhuangbei[0]].lv]) {
												this.qiang1hongdian.SetActive (true);
										}
								} else {
										if (GameData.diamond >= GameData.qiangxieData [GameData.zhuangbei [0]].upPrice[GameBean.qiangxieBean[GameData.zhuangbei[0]].lv]) {
												this.qiang1hongdian.SetActive (true);
										}
								}
						}
				}
				if (GameData.zhuangbei [1] > -1) {
						if (GameBean.qiangxieBean[GameData.zhuangbei[1]].lv < 5) {
								if (GameData.qiangxieData [GameData.zhuangbei [1]].upPriceType == 0) {
										if (GameData.gold >= GameData.qiangxieData [GameData.zhuangbei [1]].upPrice[GameBean.qiangxieBean[GameData.zhuangbei[1]].lv]) {
												this.qiang2hongdian.SetActive (true);
										}
								} else {
										if (GameData.diamond >= GameData.qiangxieData [GameData.zhuangbei [1]].upPrice[GameBean.qiangxieBean[GameData.zhuangbei[1]].lv]) {
												this.qiang2hongdian.SetActive (true);
										}
								}
						}
				}
				for (int i = 0; i < 17; i++) {
						this.hongdian [i].SetActive (false);
						if (GameBean.qiangxieBean[i].yongyou == 1 && GameBean.qiangxieBean[i].lv < 5) {
								if (GameData.qiangxieData [i].upPriceType == 0) {
										if (GameData.gold >= GameData.qiangxieData [i].upPrice [GameBean.qiangxieBean[i].lv]) {
												this.hongdian [i].SetActive (true);
										}
								} else {
										if (GameData.diamond >= GameData.qiangxieData [i].upPrice [GameBean.qiangxieBean[i].lv]) {
												this.hongdian [i].SetActive (true);
										}
								}
						}
				}
		}

		/// <summary>
		/// Lights the first N of five stars for slot id (0 picks qiang1xx, anything else qiang2xx),
		/// where N is the given item's level.
		/// </summary>
		public void setZhuangbeiStar (int id, int qiangxieID)
		{
				if (id == 0) {
						for (int i = 0; i < 5; i++) {
								if (i < GameBean.qiangxieBean[qiangxieID].lv) {
										this.qiang1xx [i].SetActive (true);
								} else {
										this.qiang1xx [i].SetActive (false);
								}
						}
				} else {
						for (int j = 0; j < 5; j++) {
								if (j < GameBean.qiangxieBean[qiangxieID].lv) {
										this.qiang2xx [j].SetActive (true);
								} else {
										this.qiang2xx [j].SetActive (false);
								}
						}
				}
		}

		/// <summary>
		/// Total power is the sum of slot 0's item power, the entry in slot index 2 read from
		/// pifuData, and slot 1's item power when that slot is not empty. Each value is read at its
		/// current level. The total is also written to GameData.power and saved.
		/// </summary>
		public void setPower ()
		{
				int num = 0;
				num += GameData.qiangxieData [GameData.zhuangbei [0]].power [GameBean.qiangxieBean[GameData.zhuangbei[0]].lv];
				num += GameData.pifuData [GameData.zhuangbei [2]].power [GameBean.pifuBean[GameData.zhuangbei[2]].lv];
				if (GameData.zhuangbei [1] > -1) {
						num += GameData.qiangxieData [GameData.zhuangbei [1]].power [GameBean.qiangxieBean[GameData.zhuangbei[1]].lv];
				}
				this.powerAll.text = num.ToString ();
				GameData.power = num;
				SaveData.save ();
		}

		/// <summary>
		/// Guide step 107 to 108, run when the panel's slide-in finishes; it shows dialog 7 and
		/// then a click prompt on the equip control.
		/// </summary>
		private void addYindao ()
		{
				if (GameData.guideProgress == 107) {
						GameData.guideProgress = 108;
						ScenarioDele act = delegate() {
							ScenarioManager._Instance.ShowClickScenario (LobbyHUDControl.Instance.guide_zhuangbei, null);
						};
						ScenarioManager._Instance.ShowDialogScenario (7, act);
				}
		}

		/// <summary>
		/// Guide step 108 to 109 after equipping into slot 1; it shows dialog 3, prompts the
		/// upgrade control and sets GameData.currentSlot to 1.
		/// </summary>
		private void addYindao1 ()
		{
				if (GameData.guideProgress == 108) {
						GameData.guideProgress = 109;
						ScenarioDele act = delegate() {
								ScenarioManager._Instance.ShowClickScenario (LobbyHUDControl.Instance.guide_shengji, null);
						};
						ScenarioManager._Instance.ShowDialogScenario (3, act);
						GameData.currentSlot = 1;
				}
		}

		/// <summary>
		/// Final guide step: it shows dialog 4, marks progress 1000 and saves it.
		/// </summary>
		private void addYindao2 ()
		{
				if (GameData.guideProgress == 109) {
						ScenarioManager._Instance.ShowDialogScenario (4, null);
						GameData.guideProgress = 1000;
						SaveData.save ();
				}
		}

		/// <summary>
		/// Opens the panel for slot id. It highlights that slot's button, shows the preview player
		/// holding the slot's item, selects the item through tab and sets the scrollbar target for
		/// it.
		/// </summary>
		public void OpenQiangxiePanel (int id)
		{
				// Both slot buttons are reset to the unselected sprite, so only the chosen one
				// ends up highlighted.
				this.qiang1.sprite = this.zhuangbeixuanzhong [0];
				this.qiang2.sprite = this.zhuangbeixuanzhong [0];
				this.showPlayer.SetActive (true);
				// GameData.zhuangbei[id] can be -1 when slot 1 is empty, and it is passed as it
				// is.
				this.showPlayer.transform.GetChild (0).GetComponent<player> ().changeGunID_Item (GameData.zhuangbei [id]);
				this.qiangxiePanelID = id;
				if (!this.isQianxiePanle) {
						this.qiangxiePanel.GetComponent<RectTransform> ().DOAnchorPosX (0f, 0.3f, false).SetEase (Ease.OutBounce).OnComplete (delegate() {
								addYindao ();
						});
						this.isQianxiePanle = true;
						if (id == 0) {
								this.qiang1.sprite = this.zhuangbeixuanzhong [1];
								this.tab (GameData.zhuangbei [0]);
								this.value = this.qiangValue [GameData.zhuangbei [0]];
						} else {
								this.qiang2.sprite = this.zhuangbeixuanzhong [1];
								// During guide step 107, slot 1 forces item 5 into view whatever
								// is equipped.
								if (GameData.guideProgress == 107) {
										this.tab (5);
										this.value = this.qiangValue [5];
								} else {
										// With slot 1 empty and no guide step, nothing is selected
										// and the scroll position is left as it is.
										if (GameData.zhuangbei [1] > -1) {
												this.tab (GameData.zhuangbei [1]);
												this.value = this.qiangValue [GameData.zhuangbei [1]];
										}
								}
						}
				} else {
						if (id == 0) {
								this.qiang1.sprite = this.zhuangbeixuanzhong [1];
								this.tab (GameData.zhuangbei [0]);
								this.value = this.qiangValue [GameData.zhuangbei [0]];
						} else {
								this.qiang2.sprite = this.zhuangbeixuanzhong [1];
								if (GameData.zhuangbei [1] > -1) {
										this.tab (GameData.zhuangbei [1]);
										this.value = this.qiangValue [GameData.zhuangbei [1]];
								}
						}
				}
		}

		/// <summary>
		/// Slides the panel back to x = -854 and hides the preview player; it clears the open flag
		/// at once, before the tween ends.
		/// </summary>
		public void CloseQiangxiePanel ()
		{
				Music.Instance ().playSound ("UIButton");
				this.showPlayer.SetActive (false);
				this.qiangxiePanel.GetComponent<RectTransform> ().DOAnchorPosX (-854f, 0.3f, false).SetEase (Ease.OutBounce);
				this.isQianxiePanle = false;
		}

		/// <summary>
		/// Creates the 17 rows under qiangxiePrefabParent and caches their parts. The prefab's
		/// child order is relied on: 0 is the selection frame, 1 the icon, 2 the name, children 5
		/// to 9 of child 3 are the stars, and 4 is the marker.
		/// </summary>
		public void GetQiangxiePrefab ()
		{
				this.xuanzhong = new GameObject[17];
				this.qiangName = new Image[17];
				this.qiangIcon = new Image[17];
				this.xx = new GameObject[17, 5];
				this.hongdian = new GameObject[17];
				for (int i = 0; i < 17; i++) {
						GameObject original = Instantiate (this.qiangxiePrefab, Vector3.zero, Quaternion.identity)as GameObject;
						// The name is the parent's child count before this row is attached, so
						// rows under an empty parent are named 0 to 16.
						original.transform.name = this.qiangxiePrefabParent.childCount + string.Empty;
						original.transform.parent = this.qiangxiePrefabParent;
						original.transform.localScale = new Vector3 (1f, 1f, 1f);
						original.GetComponent<RectTransform> ().localPosition = Vector3.zero;
						this.xuanzhong [i] = original.transform.GetChild (0).gameObject;
						this.xuanzhong [i].SetActive (false);
						this.qiangName [i] = original.transform.GetChild (2).GetComponent<Image> ();
						this.qiangIcon [i] = original.transform.GetChild (1).GetComponent<Image> ();
						for (int j = 0; j < 5; j++) {
								this.xx [i, j] = original.transform.GetChild (3).GetChild (j + 5).gameObject;
								// Stars start lit up to each item's saved level.
								if (j < GameBean.qiangxieBean[i].lv) {
										this.xx [i, j].SetActive (true);
								} else {
										this.xx [i, j].SetActive (false);
								}
						}
						this.hongdian [i] = original.transform.GetChild (4).gameObject;
						this.qiangName [i].sprite = this.qiangNameSprite [i];
						this.qiangIcon [i].sprite = this.qiangIconSprite [i];
				}
		}
}
