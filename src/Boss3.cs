/*
 * Drives one boss fight from stats set in Start. Health and attack are scaled by the hero and
 * power multipliers. An intro runs until LevelControl's boss state becomes battle, then each frame
 * AttackCount uses attackCount as a step index to pick one of four attacks. Each attack runs over
 * many frames or in a coroutine; when it finishes it increments attackCount and zeroes
 * attackSTimer, which moves the sequence on. Once health falls below half and the current attack
 * has finished, a second sequence with a random branch takes over.
 */
using UnityEngine;
using System.Collections;

public class Boss3 : BossBase {

	/// <summary>
	/// Step index into the sequences in AttackCount; every attack advances it by one when it
	/// completes.
	/// </summary>
	private int attackCount;

	private Rigidbody rigid;
	public bool isFireUp=true;
	private bool isAttack;
	/// <summary>
	/// Holds the scaled attack so it can be restored after the intro sets attack to 0.
	/// </summary>
	private float maxAtk;
	private GameObject atkBox;

	public GameObject deathEffect;

	private Material material;
	private bool isAtk3=true;
	private bool isAttack4=true;
	/// <summary>
	/// Intro progress: 0 is the teleport, 1 the fireball volley, 2 the wait before battle.
	/// </summary>
	private int StartAnimStep;

	private bool isHp_50;
	/// <summary>
	/// Half of the scaled starting hp, computed once in Start.
	/// </summary>
	private int hpDivide2;

	/// <summary>
	/// False while an attack is in progress, so the switch to the second sequence never lands
	/// mid-attack.
	/// </summary>
	private bool isAttackAccomplish;
	private bool isDis;
	private float atkTimer;
	private bool isAttackState;

	/// <summary>
	/// Lets steps 11 and 12 of the first sequence run a second time before the sequence restarts.
	/// </summary>
	private bool isXunHuan;
	private int range;

	/// <summary>
	/// Snapshot of isHit that the sequences branch on.
	/// </summary>
	private bool isHit2;

	//攻击一参数
	public GameObject attack1_obj;
	public GameObject attack1Effect;
	private float attack1Timer;


	//攻击二参数
	public GameObject fireBall;
	public Transform attack2Parent;

	public GameObject attack3Effect;

	//攻击三参数
	public Transform attack3_0_obj;
	public GameObject attack3_1_prefab;
	public Transform attack3_1_parent;
	/// <summary>
	/// Launch position of attack3_0_obj, saved so it can be put back after each throw.
	/// </summary>
	private Vector3 attack3_0_pos;

	//攻击四参数
	public GameObject attack4Effect;
	/// <summary>
	/// Scaling runs before maxHp, maxAtk and hpDivide2 are taken, so those hold scaled values.
	/// Example: hp 1000, heroAddition 1.5 on a guanType 1 level and PowerAddition 2 gives 3000 hp,
	/// so hpDivide2 is 1500.
	/// </summary>
	void Start () {
		base.Start();
		id=bossinfo.id;
		name=bossinfo.name;
		maxHp=bossinfo.hp;
		hp=bossinfo.hp;
		moveSpeed=bossinfo.moveSpeed;
		attack=bossinfo.attack;
		maxAtk=bossinfo.attack;
		attackInterval=bossinfo.attackInterval;
		attackDis=bossinfo.attackDis;

		if(GameData.guanType==1){
			hp=(int)(hp*heroAddition);
			attack=attack*heroAddition;
		}

		// A zero multiplier would leave the boss with 0 hp and 0 attack, so it is forced to 1.
		if(EnemyControl.Instance.PowerAddition==0){
			Debug.Log("BOSS初始化出错了----------------------------");
			EnemyControl.Instance.PowerAddition=1;
		}
		hp =(int)(hp*EnemyControl.Instance.PowerAddition);
		attack=attack*EnemyControl.Instance.PowerAddition;

		maxHp=hp;
		maxAtk=attack;

		hpDivide2=hp/2;
		isHp_50=false;
		isDis=false;

		AttackCount();

		rigid=GetComponent<Rigidbody>();
		// The second child's material is the one Attack4IE fades through alpha.
		material=transform_this.GetChild(1).GetComponent<SkinnedMeshRenderer>().material;

		// Index 0 is played by Attack3, 1 by Attack2IE, 2 by Attack1 and 3 by Attack4.
		audioClips=new AudioClip[4];
		audioClips[0]=Music.Instance().boss3_skill1;
		audioClips[1]=Music.Instance().boss3_skill2;
		audioClips[2]=Music.Instance().boss3_skill3;
		audioClips[3]=Music.Instance().boss3_skill4;

		bossState=BossState.Idle;
	
	}
	


	/// <summary>
	/// While the intro is unfinished, attackCount is held at 0 every frame, so battle always starts
	/// at step 0.
	/// </summary>
	void Update () {
		base.Update();
		if(LevelControl.isPause || LevelControl.gameState!=LevelControl.GameState.battle){
			return;
		}
		if(!isBossStartAnim){
			StartAnim();
			attackCount=0;
		}else{
			// The half-health switch restarts at step 0 of the second sequence with fresh timers.
			if(hp<hpDivide2 && !isHp_50 && isAttackAccomplish){
				isHp_50=true;
				attackCount=0;
				attackSTimer=0;
				atkTimer=0;
			}
			AttackCount();
			State();
		}
	}

	/// <summary>
	/// Does nothing until the level marks the boss as ready; from then on, attackSTimer serves as
	/// the intro clock.
	/// </summary>
	void StartAnim(){
		if(LevelControl.Instance.bossState !=LevelControl.BossState.dlready){
			return;
		}
		attackSTimer+=Time.deltaTime;

		if(StartAnimStep==0){
			if(isAttack4){
				anim.Play("attack04");
				isAttack4=false;
				attack4Effect.SetActive(true);
				StartCoroutine(Attack4IE());
				thisAudio.clip=audioClips[3];
				thisAudio.Play();
			}else{
				if(!anim.IsPlaying("attack04")){
					// Places the boss 150 pixels in from the right screen edge, keeping its screen
					// height and depth.
					transform_this.position=Camera.main.ScreenToWorldPoint(new Vector3(Screen.width-150,Camera.main.WorldToScreenPoint(transform_this.position).y,Camera.main.WorldToScreenPoint(transform_this.position).z));

					JudgePlayerPos();
					attackSTimer=0;
					isAttack4=true;
					StartAnimStep=1;
				}
			}
		}else if(StartAnimStep==1 && attackSTimer>=1){
			if(isFireUp){
				JudgePlayerPos();
				// Attack stays 0 during the intro volley and is restored from maxAtk at step 2.
				attack=0;
				anim.Play("attack02");
				// Type 1 and eight fireballs; isFireUp keeps the coroutine from starting twice.
				StartCoroutine(Attack2IE(1,8));
				isFireUp=false;
				StartAnimStep=2;
			}else{
				if(!anim.IsPlaying("attack02")){
				anim.Play("idle");
				}
			}
		}else if(StartAnimStep==2 && attackSTimer>=4f){
			isBossStartAnim=true;
			attackSTimer=0;
			LevelControl.Instance.bossState =  LevelControl.BossState.battle;
			attack=maxAtk;
			GameHUD.Instance.openPlayerMissileBoxWarning(true);
		}else{
			// Covers step 1 before one second and step 2 before four seconds.
			anim.Play("idle");
		}
	}


	/// <summary>
	/// Only the four attack states and Death are acted on here. Death runs once, because it moves
	/// bossState to DlreadyDeath.
	/// </summary>
	void State(){
		switch(bossState) {
		case BossState.Attack1:
			Attack1();
			break;
		case BossState.Attack2:
			Attack2();
			break;
		case BossState.Attack3:
			Attack3();
			break;
		case BossState.Attack4:
			Attack4();
			break;
		case BossState.Death:
			anim.Play("die");
			LevelControl.RemoveEnemy(centre.gameObject);
			bossState=BossState.DlreadyDeath;
			LevelControl.Instance.setKillEnemyNum();
			GetComponent<Collider>().enabled=false;
			GetComponent<Rigidbody>().useGravity=false;
			StartCoroutine(AttackEffectTimer(deathEffect,2));

			GameRunSetting.setAddKillEnemy();
			//--写进成就-------
			if (GameData.guanType==0 && GameData.zhangID==1 && GameData.guanID==5 && GameBean.levelBean[29].star<1){
					Debug.Log("Boss1死亡");
					GameData.setChengjiu (0, 1, GameData.zhangID);
					Debug.Log("普通BOSS");
			}else if(GameData.guanType==1 && GameData.zhangID==1 && GameData.guanID==5 && GameBean.levelBean[29].starYX<1){
					Debug.Log("英雄BOSS");
					GameData.setChengjiu(1, 1, GameData.zhangID);
			}		
			if (GameData.guanType==0 && GameData.zhangID==2 && GameData.guanID==5 && GameBean.levelBean[41].star<1){
				GameData.setChengjiu(0,1,GameData.zhangID);
			}else if (GameData.guanType==1 && GameData.zhangID==2 && GameData.guanID==5 && GameBean.levelBean[41].starYX<1){
				GameData.setChengjiu(1,1,GameData.zhangID);
			}
			GameData.setRenwu(3,1);
			//--写进成就-------
			GameHUD.Instance.openWin(5);
			GameHUD.Instance.openPlayerMissileBoxWarning(false);
			break;
		}
	}

	/// <summary>
	/// First sequence, full health: step 0 waits 3 s and marks isDis if the player is more than 5
	/// away. Step 1 fires Attack2 when far, else Attack1. Step 2 re-measures and clears hit flags.
	/// Step 3 uses Attack4 unless far. Step 4 is Attack3. Steps 5 to 7 keep teleporting only if the
	/// boss was hit. Steps 8 to 13 re-measure and alternate Attack4 and Attack1.
	/// </summary>
	void AttackCount(){
		attackSTimer+=Time.deltaTime;
		if(!isHp_50){
			if(isHit){
				// Latches: once isHit is seen true, isHit2 stays true until step 2 clears both.
				isHit2=isHit;
			}
			if(attackCount==0 && attackSTimer>=3f){
				isDis=false;
				attackCount++;
				attackSTimer=0;
				if(playerEnemyDis()>5){
					isDis=true;
				}
				
			}else if(attackCount==1){
				if(isDis){
					Attack2();
				}else{
					Attack1();
				}
			}else if(attackCount==2 && attackSTimer>=2){
				isDis=false;
				attackCount++;
				attackSTimer=0;
				if(playerEnemyDis()>5){
					isDis=true;
				}
				isHit=false;
				isHit2=false;
			}else if(attackCount==3){
				if(isDis){
					attackCount=4;
				}else{
					Attack4();
				}

			}else if(attackCount==4){
				Attack3();
			}else if((attackCount==5 || attackCount==6 || attackCount==7) && attackSTimer>=1){
				if(isHit2){
					if(attackCount==7){
						attackCount=8;
						anim.Play("idle");
						return;
					}
					if(attackSTimer>=2){
						Attack4();
					}else{
						
						if(anim.IsPlaying("attack04")){
							anim.Play("idle");
						}
					}
				}else if(!isHit2){
					attackCount=8;
					attackSTimer=0;
				}else{
					anim.Play("idle");
				}
			}else if(attackCount==8 && attackSTimer>=2){
				isDis=false;
				attackCount++;
				attackSTimer=0;
				if(playerEnemyDis()>5){
					isDis=true;
				}
			}else if(attackCount==9){
				if(isDis){
					attackCount=10;
				}else{
					Attack4();
				}

			}else if(attackCount==10){
				Attack1();
				isXunHuan=false;

			}else if(attackCount==11){
				Attack4();
			}else if(attackCount==12){
				Attack1();
			}else if(attackCount==13){
				// On the first arrival at step 13, control returns to step 11; on the second, the
				// sequence restarts at 0.
				if(!isXunHuan){
					attackCount=11;
					isXunHuan=true;
				}else if(isXunHuan){
					attackCount=0;
					attackSTimer=0;
				}else{
					anim.Play("idle");
				}

			}else{
				anim.Play("idle");
			}

		}else{
			// Second sequence. Step 0 runs Attack4 and rolls range from 0 to 99 on each frame it
			// runs. The last roll before Attack4 completes picks step 1.
			if(attackCount==0 && attackSTimer>=2){
				Attack4();
				range = Random.Range(0,100);
				isHit=false;
			}else if(attackCount==1 && attackSTimer>1){
				// Below 33 picks Attack1, 33 to 66 picks Attack3, and above that picks Attack2;
				// for example, 50 gives Attack3.
				if(range<33){
					Attack1();
				}else if(range>=33 && range <=66){
					Attack3();
				}else{
					Attack2();
				}
			}else if(attackCount==2){
				// Records whether the boss was hit since step 0 cleared isHit.
				isHit2=isHit;
				attackCount++;
			}else if(attackCount==3 || attackCount==4 || attackCount==5 || attackCount==6){
				// If hit, Attack4 repeats every 2 s until step 5 jumps to 7. If not hit, steps 3
				// to 5 run Attack4, Attack1 and Attack1, then step 6 returns to step 1 with the
				// same range.
				if(isHit2 && attackSTimer>2){
					if(attackCount==5){
						attackCount=7;
						attackSTimer=0;
						return;
					}
					Attack4();

				}else if(!isHit2){
					if(attackCount==3 && attackSTimer>1){
						Attack4();
					}else if(attackCount==4){
						Attack1();
					}else if(attackCount==5&& attackSTimer>1){
						Attack1();
					}else if(attackCount==6){
						attackCount=1;
					}
				}else{
					if(anim.IsPlaying("attack04")){
						anim.Play("idle");
					}
				}
			}else if(attackCount==7 && attackSTimer>=1){
				isDis=false;
				attackCount++;
				attackSTimer=0;
				if(playerEnemyDis()>5){
					isDis=true;
				}
			}else if(attackCount==8 && attackSTimer>1){
				if(isDis){
					attackCount=9;
				}else{
					Attack4();
				}
			}else if(attackCount==9 && attackSTimer>1){
				Attack3();
			}else if(attackCount==10 && attackSTimer>1){
				Attack4();
			}else if(attackCount==11 && attackSTimer>1){
				Attack3();
			}else if(attackCount==12 && attackSTimer>1){
				attackCount=0;
				attackSTimer=0;
			}else{
				anim.Play("idle");
			}
		}
	}
	//火球三个方向冲击波
	void Attack1(){
		// After a 1.3 s windup, the wave object moves forward 4 units per second until its screen
		// x is more than 50 pixels outside the screen.
		isAttackAccomplish=false;
		attack1Timer+=Time.deltaTime;
		if(attack1Timer>=1.3f && !attack1_obj.activeSelf){
			attack1_obj.SetActive(true);
			attack1Effect.SetActive(true);
			// attack1_obj is also rescaled by Attack3, so each use sets its own sizes.
			attack1_obj.transform.localScale=new Vector3(2.8f, 2.8f, 2.8f);
			for(int i=0;i<attack1_obj.transform.childCount;i++){
				attack1_obj.transform.GetChild(i).localScale=new Vector3(1.3f, 1.3f, 1.3f);
			}
		}
		if(!attack1Effect.activeSelf){
			anim.Play("attack03");
			JudgePlayerPos();
			// Restarts the clip only when it differs or has stopped, so it is not restarted every
			// frame.
			if(thisAudio.clip!=audioClips[2] || !thisAudio.isPlaying){
				thisAudio.clip=audioClips[2];
				thisAudio.Play();
			}
		}else if(attack1Timer>=1.3f){
			attack1_obj.transform.Translate(Vector3.forward * 4 * Time.deltaTime , Space.Self);
			if(Camera.main.WorldToScreenPoint(attack1_obj.transform.position).x<=-50 || Camera.main.WorldToScreenPoint(attack1_obj.transform.position).x>=Screen.width+50){
				isAttackAccomplish=true;
				attackCount++;
				attackSTimer=0;
				// Calls AttackCount at once, so the next step can begin this same frame.
				AttackCount();
				attack1_obj.SetActive(false);
				attack1Effect.SetActive(false);
				// Puts the wave back at its launch point for the next use.
				attack1_obj.transform.localPosition=new Vector3(0,2.34f,3.25f);
				attack1Timer=0;
			}else{
				if(!anim.IsPlaying("attack03")){
					anim.Play("idle");
				}
			}
		}



	}
	//上下小炸弹
	void Attack2(){
		isAttackAccomplish=false;
		if(isFireUp){
			JudgePlayerPos();
			anim.Play("attack02");
			StartCoroutine(Attack2IE());
			isFireUp=false;
		}
	}

	/// <summary>
	/// Spawns couunt fireballs 0.2 s apart at random depth offsets between -1 and 1, waiting out
	/// any pause before each spawn. It then idles 1 s and completes the attack.
	/// </summary>
	IEnumerator Attack2IE(int type=0,int couunt=8){
		for(int i=0;i<couunt;i++){
			while(LevelControl.isPause || LevelControl.gameState!=LevelControl.GameState.battle){
				yield return null;
			}
			thisAudio.clip=audioClips[1];
			thisAudio.Play();
			GameObject obj=GameObject.Instantiate(fireBall) as GameObject;
			obj.transform.parent=attack2Parent;
			obj.transform.localPosition=new Vector3(0,0,Random.Range(-1f,1f));
			obj.transform.localRotation=Quaternion.Euler(-45,0,0);
			FireBallFly fire=obj.AddComponent<FireBallFly>();
			fire.attackType=type;
			attack3Effect.SetActive(true);

			yield return new WaitForSeconds(0.2f);
			attack3Effect.SetActive(false);
		}
		anim.Play("idle");

		yield return new WaitForSeconds(1f);

		while(LevelControl.isPause || LevelControl.gameState!=LevelControl.GameState.battle){
			yield return null;
		}
		isAttackAccomplish=true;
		attackCount++;
		attackSTimer=0;
		AttackCount();
		// Re-arms Attack2 only after completion, so Attack2 cannot overlap itself.
		isFireUp=true;
	}
	//转圈小炸弹
	void Attack3(){
		isAttackAccomplish=false;

		// A zero local rotation marks the projectile as idle; any other rotation means a throw is
		// under way.
		if(!attack3_0_obj.gameObject.activeSelf && attack3_0_obj.localRotation==Quaternion.Euler(0,0,0)){
			attack3_0_pos=attack3_0_obj.localPosition;
			JudgePlayerPos();
			attack3_0_obj.gameObject.SetActive(true);
			anim.Play("attack01");
			attack3_0_obj.localRotation=Quaternion.Euler(-21,0,0);
			attack3_0_obj.GetComponent<Collider>().enabled=false;
			attack1_obj.transform.localScale=new Vector3(2, 2, 2);
			for(int i=0;i<attack1_obj.transform.childCount;i++){
				attack1_obj.transform.GetChild(i).localScale=new Vector3(1, 1, 1);
			}
		}
		// Travels forward 3 units per second until it is more than 6 units from the boss, then
		// hides.
		if(attack3_0_obj.gameObject.activeSelf && Vector3.Distance(attack3_0_obj.position,transform_this.position)<=6){
			attack3_0_obj.Translate(Vector3.forward * 3 * Time.deltaTime , Space.Self);
		}else if(attack3_0_obj.gameObject.activeSelf){
			attack3_0_obj.gameObject.SetActive(false);
			thisAudio.clip=audioClips[0];
			thisAudio.Play();
		}
		if(!attack3_0_obj.gameObject.activeSelf && attack3_0_obj.localRotation!=Quaternion.Euler(0,0,0)){
			//Instantiate
			int cut=Random.Range(0,36);
			for(int i=0;i<10;i++){
				GameObject obj=GameObject.Instantiate(attack3_1_prefab,attack3_0_obj.position,Quaternion.Euler(0,0,i*36+cut)) as GameObject;
				obj.transform.parent=attack3_1_parent;
				EnemyBullet eb=obj.AddComponent<EnemyBullet>();
				eb.boss=this;
				// Each bullet ends up under the boss's parent transform.
				obj.transform.SetParent(transform_this.parent);
			}
			isAttackAccomplish=true;
			attackCount++;
			attackSTimer=0;
			// Restoring rotation, position and collider re-arms the idle check at the top.
			attack3_0_obj.localRotation=Quaternion.Euler(0,0,0);
			attack3_0_obj.localPosition=attack3_0_pos;
			attack3_0_obj.GetComponent<Collider>().enabled=true;
		}


	}
	//左右传送除自身伤害
	void Attack4(){
		isAttackAccomplish=false;

		// The first call starts the fade. Later calls, once the animation ends, teleport the boss
		// to the side it is not on, 150 pixels from that edge.
		if(isAttack4 && !attack4Effect.activeSelf){
			anim.Play("attack04");
			isAttack4=false;
			attack4Effect.SetActive(true);
			StartCoroutine(Attack4IE());
			thisAudio.clip=audioClips[3];
			thisAudio.Play();
		}else{
			if(!anim.IsPlaying("attack04") && !isAttack4){
				if(Camera.main.WorldToScreenPoint(transform_this.position).x<Screen.width/2){
					transform_this.position=Camera.main.ScreenToWorldPoint(new Vector3(Screen.width-150,Camera.main.WorldToScreenPoint(transform_this.position).y,Camera.main.WorldToScreenPoint(transform_this.position).z));
				}else{
					transform_this.position=Camera.main.ScreenToWorldPoint(new Vector3(150,Camera.main.WorldToScreenPoint(transform_this.position).y,Camera.main.WorldToScreenPoint(transform_this.position).z));
				}

				JudgePlayerPos();
				attackSTimer=0;
				// attack4Effect stays active until Attack4IE finishes, so resetting isAttack4 here
				// does not restart the attack.
				isAttack4=true;
			}
		}



	}
	/// <summary>
	/// Lowers alpha by 0.3 every 0.05 s until it is zero or below, pauses 0.2 s, raises it back the
	/// same way, then completes the attack. Example: 1, 0.7, 0.4, 0.1, then -0.2 ends the fade-out.
	/// </summary>
	IEnumerator Attack4IE(){
		float tranColor=1;
		do {
			while(LevelControl.isPause || LevelControl.gameState!=LevelControl.GameState.battle){
				yield return null;
			}
			if(!anim.IsPlaying("attack04")){
				anim.Play("idle");
			}
			tranColor-=0.03f*10;
			material.color=new Color(1,1,1,tranColor);
			yield return new WaitForSeconds(0.05f);
		}while(material.color.a>0);
		yield return new WaitForSeconds(0.2f);
		do {
			while(LevelControl.isPause || LevelControl.gameState!=LevelControl.GameState.battle){
				yield return null;
			}
			tranColor+=0.03f*10;
			if(!anim.IsPlaying("attack04")){
				anim.Play("idle");
			}
			material.color=new Color(1,1,1,tranColor);
			yield return new WaitForSeconds(0.05f);
		}while(material.color.a<1);
		attack4Effect.SetActive(false);
		isAttackAccomplish=true;
		attackCount++;
		attackSTimer=0;
	}
	
}
