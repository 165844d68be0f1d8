/*
 * Holds every music and sound-effect clip and plays them by name, gun ID or SoundName through a
 * static instance set in Awake. Background music runs on the single looping MusicSource. Effects
 * go through the SoundRes pool in ss, with gun shots routed to its dedicated gun source. Music
 * calls are skipped when GameData.yinyue is 0 and effect calls when GameData.yinxiao is 0, both
 * checked at call time. One musicVolume value sets the volume for music and effects alike.
 */
using System.Collections.Generic;
using UnityEngine;

public class Music : MonoBehaviour {

    /// <summary>
    /// Set in Awake; if there are several Music objects, the last one to wake wins.
    /// </summary>
    private static Music instance;
    /// <summary>
    /// The last name passed to playMusic while music was enabled, stored even when the name matches
    /// no clip.
    /// </summary>
    public static string musicID;
    public AudioClip starMusic;
    public AudioClip lobbyMusic;
    public AudioClip zhang1Music;
    public AudioClip zhang2Music;
    public AudioClip zhang3Music;
    public AudioClip zhang4Music;
    public AudioClip boss1;
    public AudioClip boss2;
    public AudioClip boss3;

    public AudioClip UIButton;//UI按钮
    public AudioClip Reward;//领取奖励
    public AudioClip LevelUp;//升级
    public AudioClip Lottary;//抽奖
    public AudioClip LottaryWin;//抽到大奖
    public AudioClip Switch;//切换
    public AudioClip StartBattle;//开始战斗
    public AudioClip Victory;//胜利
    public AudioClip Fail;//失败
    public AudioClip Rank;//排名
    public AudioClip Purchase;//购买
    public AudioClip Turnover;//翻面
    public AudioClip Melee;//近战
    public AudioClip Gun_Pistol;//手枪开火
    public AudioClip Gun_Main;//主武器
    public AudioClip Gun_Main9;//巴雷特
    public AudioClip Gun_Main10;//仿95
    public AudioClip Gun_Main13;//火箭筒
    public AudioClip Gun_Main14;//喷火器
    public AudioClip Gun_Main16;//喷火器
    public AudioClip Reload;//换弹
    public AudioClip Jump;//跳跃
    public AudioClip Smash;//破坏物
    public AudioClip Thorn;//荆棘
    public AudioClip Explosion;//爆炸
    public AudioClip Pickup;//拾取物
    public AudioClip Heal;//恢复血量
    public AudioClip Bombard;//轰炸
    public AudioClip Grenade;//手雷
    public AudioClip Revive;//复活

    public AudioClip boss1_skill1;
    public AudioClip boss1_skill2;
    public AudioClip boss1_skill3_Fall;
    public AudioClip boss1_skill3_Jump;

    public AudioClip boss2_skill1;
    public AudioClip boss2_skill2;
    public AudioClip boss2_skill3;
    public AudioClip boss2_skill4;

    public AudioClip boss3_skill1;
    public AudioClip boss3_skill2;
    public AudioClip boss3_skill3;
    public AudioClip boss3_skill4;

    public AudioClip boss4_skill1;
    public AudioClip boss4_skill2;
    public AudioClip boss4_skill3;
    public AudioClip boss4_skill4_hit;
    public AudioClip boss4_skill4_start;
    public AudioClip boss4_skill5;

    public List<AudioSource> bossSourec;

    public AudioSource MusicSource; 
    public SoundRes ss;

	/// <summary>
	/// Reset to 1 in Start, so a value set in the Inspector only lasts until then.
	/// </summary>
	[Range(0f, 1f)]
    public float musicVolume;
	
	public Music(){
        
    }

    public void Awake(){
        instance = this;
    }
    

    void Start(){
        // Start only loads starMusic with looping on; nothing plays until playMusic is called.
        musicVolume = 1f;
        MusicSource.clip = starMusic;
        MusicSource.volume = musicVolume;
        MusicSource.loop = true;
    }

    /// <summary>
    /// Returns null before any Music has run Awake.
    /// </summary>
    public static Music Instance(){
        return instance;
    }

	public void playMusic(string str){
        if (GameData.yinyue == 0){
            return;
        }
        musicID = str;

        // The current track is stopped before the clip is swapped. An unknown name leaves the clip
        // unchanged, so the previous track restarts from the beginning.
        MusicSource.Stop();
        switch (str){
            case "starMusic":
                MusicSource.clip = starMusic;
                break;
            case "lobbyMusic":
                MusicSource.clip = lobbyMusic;
                break;
            case "zhang1Music":
                MusicSource.clip = zhang1Music;
                break;
            case "zhang2Music":
                MusicSource.clip = zhang2Music;
                break;
            case "zhang3Music":
                MusicSource.clip = zhang3Music;
                break;
            case "zhang4Music":
                MusicSource.clip = zhang4Music;
                break;
            case "boss1":
                MusicSource.clip = boss1;
                break;
            case "boss2":
                MusicSource.clip = boss2;
                break;
            case "boss3":
                MusicSource.clip = boss3;
                break;
        }
        

        // Volume and looping are reapplied on each call, so a change to musicVolume takes effect
        // on the next track.
        MusicSource.volume = musicVolume;
        MusicSource.loop = true;
        MusicSource.Play();
    }

    /// <summary>
    /// Like playMusic, this does nothing while GameData.yinyue is 0, even if a track is playing.
    /// </summary>
    public void PauseMusic(){
        if (GameData.yinyue == 0){
            return;
        }
        MusicSource.Pause();
    }

    /// <summary>
    /// Plays a one-shot UI or menu effect on an idle pooled source, chosen by the name of its clip
    /// field; names not listed here play nothing.
    /// </summary>
    public void playSound(string str){
        if (GameData.yinxiao == 0){
            return;
        }
        // Every effect is played at musicVolume, which replaces the 0.5 that SoundRes gives its
        // sources by default.
        switch (str){
            case "UIButton":
                ss.playSound(UIButton, musicVolume);
                break;
            case "Reward":
                ss.playSound(Reward, musicVolume);
                break;
            case "LevelUp":
                ss.playSound(LevelUp, musicVolume);
                break;
            case "Lottary":
                ss.playSound(Lottary, musicVolume);
                break;
            case "LottaryWin":
                ss.playSound(LottaryWin, musicVolume);
                break;
            case "Switch":
                ss.playSound(Switch, musicVolume);
                break;
            case "StartBattle":
                ss.playSound(StartBattle, musicVolume);
                break;
            case "Victory":
                ss.playSound(Victory, musicVolume);
                break;
            case "Fail":
                ss.playSound(Fail, musicVolume);
                break;
            case "Rank":
                ss.playSound(Rank, musicVolume);
                break;
            case "Purchase":
                ss.playSound(Purchase, musicVolume);
                break;
            case "Turnover":
                ss.playSound(Turnover,musicVolume);
                break;
        }
    }

    /// <summary>
    /// Maps a gun ID to its firing clip on the shared gun source, so each shot cuts off the
    /// previous one. IDs 0–4 use Gun_Pistol and 5–8 use Gun_Main. 11 and 13 share Gun_Main13, 12
    /// and 14 share Gun_Main14, and 15 and 16 use Gun_Main16. IDs outside 0–16 are silent.
    /// </summary>
    public void playGunIDSound(int gunID){
        if (GameData.yinxiao == 0){
            return;
        }

        switch (gunID){
            case 0:
            case 1:
            case 2:
            case 3:
            case 4:
                ss.playSound_gun(Gun_Pistol, musicVolume);
                break;
            case 5:
            case 6:
            case 7:
            case 8:
                ss.playSound_gun(Gun_Main, musicVolume);
                break;
            case 9:
                ss.playSound_gun(Gun_Main9, musicVolume);
                break;
            case 10:
                ss.playSound_gun(Gun_Main10, musicVolume);
                break;
            case 11:
            case 13:
                ss.playSound_gun(Gun_Main13, musicVolume);
                break;
            case 12:
            case 14:
                ss.playSound_gun(Gun_Main14, musicVolume);
                break;
            case 15:
            case 16:
                ss.playSound_gun(Gun_Main16, musicVolume);
                break;
        }
    }

    /// <summary>
    /// Melee uses the pooled sources, not the gun source, so it can overlap gunfire.
    /// </summary>
    public void playKnifeSound()
    {
        if (GameData.yinxiao == 0)
        {
            return;
        }
        ss.playSound(Melee, musicVolume);
    }

    /// <summary>
    /// Plays gameplay effects keyed by the SoundName enum; members without a case here play
    /// nothing.
    /// </summary>
    public void playOtherSound(SoundName name){
        if (GameData.yinxiao == 0){
            return;
        }
        switch (name){
            case SoundName.Revive:
                ss.playSound(Revive, musicVolume);
                break;
            case SoundName.Grenade:
                ss.playSound(Grenade, musicVolume);
                break;
            case SoundName.Bombard:
                ss.playSound(Bombard, musicVolume);
                break;
            case SoundName.Heal:
                ss.playSound(Heal, musicVolume);
                break;
            case SoundName.Pickup:
                ss.playSound(Pickup, musicVolume);
                break;
            case SoundName.Explosion:
                ss.playSound(Explosion, musicVolume);
                break;
            case SoundName.Thorn:
                ss.playSound(Thorn, musicVolume);
                break;
            case SoundName.Smash:
                ss.playSound(Smash, musicVolume);
                break;
            case SoundName.Jump:
                ss.playSound(Jump, musicVolume);
                break;
            case SoundName.Reload:
                ss.playSound(Reload, musicVolume);
                break;
        }
    }

}
