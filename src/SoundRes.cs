/*
 * Owns a pool of 15 one-shot AudioSources for effects plus one separate source for gun shots, all
 * added to this GameObject in Start.
 */
using System.Collections.Generic;
using UnityEngine;

public class SoundRes : MonoBehaviour {

    private AudioSource gunSoundSource;
    private List<AudioSource> SoundSourceList = new List<AudioSource>();
    // Use this for initialization
    void Start () {
        // All sources are created in Start, so playSound and playSound_gun called before then find
        // no source and play nothing.
        for (int i = 0; i < 15;i++){
            AudioSource audio = gameObject.AddComponent<AudioSource>();
            audio.clip = null;
            audio.volume = 0.5f;
            audio.loop = false;
            SoundSourceList.Add(audio);
        }

        gunSoundSource = gameObject.AddComponent<AudioSource>();
        gunSoundSource.clip = null;
        gunSoundSource.volume = 0.5f;
        gunSoundSource.loop = false;
        
    }

    /// <summary>
    /// Takes the first idle pooled source; if all 15 are busy, the sound is dropped rather than
    /// cutting another one off.
    /// </summary>
    public void playSound(AudioClip ac,float volume){
        AudioSource audio = getAS_idle();
        if (audio != null){
            audio.clip = ac;
            audio.volume = volume;
            audio.loop = false;
            audio.Play();
        }
    }

    //枪声专用
    public void playSound_gun(AudioClip ac, float volume){
        // The single gun source is reused for every shot, so a new shot stops the one still
        // playing.
        if (gunSoundSource != null){
            gunSoundSource.clip = ac;
            gunSoundSource.volume = volume;
            gunSoundSource.loop = false;
            gunSoundSource.Play();
        }
    }

    private AudioSource getAS_idle(){
        for (int i = 0; i < SoundSourceList.Count; i++){
            AudioSource s = SoundSourceList[i];
            if (!s.isPlaying){
                return s;
            }
        }
        return null;
    }
}
