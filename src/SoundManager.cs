/*
 * Singleton audio player with one looping music source and a growing pool of effect sources, each
 * under its own child object created in Awake. Play finds the SoundInfo by id. Music changes clip
 * only when the name differs and plays only when music is on. Effects are skipped when off or when
 * multiple copies of the clip are already playing; otherwise they reuse an idle source or add one.
 * Volume and on/off flags live in AppData, and the setters apply them to the sources.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Enums;

public class SoundManager : MonoSingleton<SoundManager>
{
    [SerializeField]
    List<SoundInfo> soundInfos;
    GameObject musicRoot;
    public AudioSource musicAudio;
    GameObject effectRoot;
    public List<AudioSource> effectAudios = new List<AudioSource>();

    public float volume
    {
        get
        {
            return AppData.Instance.volume;
        }
        set
        {
            AppData.Instance.volume = value;
            // Effect sources added later take this value when created.
            musicAudio.volume = value;
            foreach (var item in effectAudios)
            {
                item.volume = value;
            }
        }
    }

    public bool isMusicOn
    {
        get { return AppData.Instance.isMusicOn; }
        set
        {
            AppData.Instance.isMusicOn = value;
            // AudioSource.Play restarts the clip from its beginning.
            if (value)
                musicAudio.Play();
            else
                musicAudio.Stop();
        }
    }

    public bool isEffectOn
    {
        get
        {
            return AppData.Instance.isEffectOn;
        }
        set
        {
            // Only stored; effects already playing keep going, and the flag is checked on the next
            // Play.
            AppData.Instance.isEffectOn = value;
        }
    }

    public override void Awake()
    {
        base.Awake();
        musicRoot = new GameObject("MusicRoot");
        musicRoot.transform.parent = transform;
        musicRoot.transform.localPosition = Vector3.zero;

        musicAudio = musicRoot.AddComponent<AudioSource>();
        musicAudio.loop = true;
        musicAudio.volume = volume;

        effectRoot = new GameObject("EffectRoot");
        effectRoot.transform.parent = transform;
        effectRoot.transform.localPosition = Vector3.zero;
    }

    public void Play(SoundId id, bool isLoop = false, Action callback = null, int multiple = 6)
    {
        SoundInfo info = soundInfos.Find((SoundInfo item) => { return item.id == id; });

        if (info == null)
            return;

        if (info.type == SoundType.SoundMusic)
        {
            // Asking for the current track again does not restart it; tracks are compared by clip
            // name.
            if (musicAudio.clip == null || musicAudio.clip.name != info.clip.name)
            {
                musicAudio.clip = info.clip;
                // With music off the clip is still assigned, so turning music on later plays it.
                if (AppData.Instance.isMusicOn)//背景音乐未开启下一条继续播放
                    musicAudio.Play();
            }

            // The callback fires after the clip's length whether or not it played.
            if (callback != null)
                StartCoroutine(AudioCallback(info.clip.length, callback));

        }
        else if (info.type == SoundType.SoundEffect)
        {
            if (!AppData.Instance.isEffectOn)
                return;

            int count = effectAudios.FindAll(item => { return item.clip == info.clip && item.isPlaying; }).Count;
            // With the default of 6, a seventh overlapping copy is skipped; -1 removes the cap.
            if (count >= multiple && multiple!=-1)
                return;


            // Sources are never removed, so the pool grows to the largest number of overlapping
            // effects.
            AudioSource temp = effectAudios.Find((item) => { return !item.isPlaying; });

            if (temp == null)
            {
                temp = effectRoot.AddComponent<AudioSource>();
                temp.volume = volume;
                effectAudios.Add(temp);
            }

            temp.clip = info.clip;
            temp.loop = isLoop;
            temp.Play();

            if (callback != null)
                StartCoroutine(AudioCallback(info.clip.length, callback));
        }
    }

    public IEnumerator AudioCallback(float time, Action callback)
    {   
        yield return new WaitForSeconds(time);
        callback();
    }

    public void Stop()
    {
        // Pauses only the categories that are on; UnPause mirrors this.
        if (isMusicOn)
        {
            musicAudio.Pause();
        }

        if (isEffectOn)
        {
            for (int i = 0; i < effectAudios.Count; i++)
            {
                effectAudios[i].Pause();
            }
        }
    }

    public void UnPause()
    {
        if (isMusicOn)
        {
            musicAudio.UnPause();
        }

        if (isEffectOn)
        {
            for (int i = 0; i < effectAudios.Count; i++)
            {
                effectAudios[i].UnPause();
            }
        }
    }

    public void StopBG()
    {
        // Clearing the clip means the next music Play always assigns and starts its clip, even a
        // repeat of the same track.
        musicAudio.clip = null;
    }

}
