/*
 * Plays background music and pooled sound effects from one lazily created manager. The first
 * access to instance builds it: it adds an AudioListener if the scene has none and creates a
 * persistent object holding a looping music source and a SoundMono used to run coroutines. Effects
 * are kept in m_lstSound, one entry per sound ID, each with its own GameObject and AudioSource,
 * and a later request for that ID reuses the entry. A coroutine clears an entry's playing flag
 * once its clip length has passed, and entries whose source was destroyed are pruned during a
 * later search.
 */
using IxrilorCustom;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One pooled effect: its ID, its source, a playing flag, the clip length used for the timer, and
/// the running timer, kept so a replay can stop it.
/// </summary>
public class SoundRefection
{
    public int m_dwSoundID;
    public AudioSource m_asSound;
    public bool m_bPlaying;
    public float m_fClipLength;
    public IEnumerator m_ieTimer;
}

/// <summary>
/// Empty component; it gives the plain-class manager a MonoBehaviour to start and stop coroutines
/// on.
/// </summary>
public class SoundMono : MonoBehaviour
{
}

public partial class SoundManager
{
    /// <summary>  
    /// 设置实例  
    /// </summary>  
    public static SoundManager instance
    {
        get
        {
            // The constructor creates GameObjects, so this first access must happen on Unity's
            // main thread.
            if (m_instance == null)
            {
                m_instance = new SoundManager();
            }
            return m_instance;
        }
    }
    /// <summary>  
    /// 是否开启背景音乐  
    /// </summary>  
    public bool OpenBGMusic
    {
        get
        {
            // Read on every call, so a changed setting affects the next play request without
            // rebuilding the manager.
            return Singleton<PersonalSettingData>.GetInstance().isPlayBgm;
        }
    }
    /// <summary>  
    /// 是否开启音效  
    /// </summary>  
    public bool OpenSoundEffect
    {
        get
        {
            return Singleton<PersonalSettingData>.GetInstance().isPlaySound;
        }
    }
    /// <summary>  
    /// 私有音源  
    /// </summary>  
    AudioSource m_asBGMusic;

    MonoBehaviour m_mono;

    /// <summary>
    /// Applied on each play: music at 0.1 and effects at 0.5.
    /// </summary>
    readonly float bgmVolume = 0.1f;
    readonly float soundVolume = 0.5f;
    /// <summary>  
    /// 音效列表  
    /// </summary>  
    List<SoundRefection> m_lstSound = new List<SoundRefection>();
    private static SoundManager m_instance = null;
    /// <summary>  
    /// 构造函数  
    /// </summary>  
    public SoundManager()
    {
        // Without a listener nothing is heard; one is only created when the scene has none, and
        // only then is the global volume reset to 1.
        if (GameObject.FindObjectOfType<AudioListener>() == null)
        {
            GameObject gameObject = new GameObject("AudioListener");
            GameObject.DontDestroyOnLoad(gameObject);
            gameObject.AddComponent<AudioListener>();
            AudioListener.volume = 1f;
        }

        GameObject backgroundSound = new GameObject("BackGroundMusic");
        // Kept across scene loads, so the music source and the coroutine host, with any pending
        // timers, survive a scene change.
        GameObject.DontDestroyOnLoad(backgroundSound);
        m_asBGMusic = backgroundSound.AddComponent<AudioSource>();
        m_asBGMusic.loop = true;
        m_mono = backgroundSound.AddComponent<SoundMono>();
    }

    void OnChangeMusicLock()
    {
    }
    /// <summary>  
    /// 播放背景音乐  
    /// </summary>  
    /// <param name="bgID"></param>  
    public void PlayBGMusic(int bgID)
    {
        // With music switched off the call returns before stopping, so a track already playing
        // keeps playing.
        if (!OpenBGMusic)
            return;

        if (m_asBGMusic.isPlaying)
            m_asBGMusic.Stop();

        AudioClip acSound;
        // The old track has already been stopped, so a failed load leaves the music silent.
        if (GetResourcesAudioById(bgID, out acSound))
        {
            m_asBGMusic.clip = acSound;
            m_asBGMusic.volume = bgmVolume;
            m_asBGMusic.Play();
        }
    }
    /// <summary>  
    /// 停止背景音乐  
    /// </summary>  
    public void StopBGMusic()
    {
        m_asBGMusic.Stop();
    }
    /// <summary>  
    /// 暂停背景音乐  
    /// </summary>  
    public void PauseBGMusic()
    {
        m_asBGMusic.Pause();
    }
    /// <summary>  
    /// 继续播放音乐  
    /// </summary>  
    public void ContinueBGMusic()
    {
        m_asBGMusic.Play();
    }
    /// <summary>  
    /// 播放音效  
    /// </summary>  
    /// <param name="soundID">音效ID</param>  
    public bool PlaySound(int soundID)
    {
        if (!OpenSoundEffect)
            return false;
        // ID 0 is treated as no sound.
        if (soundID == 0)
            return false;

        int currSound = -1;
        // Walks backwards so RemoveAt does not shift entries still to be visited; a destroyed
        // source tests false through Unity's null check. The loop stops at the first match, so
        // stale entries before it stay until a later search.
        for (int i = m_lstSound.Count - 1; i >= 0; i--)
        {
            if (!m_lstSound[i].m_asSound)
            {
                m_lstSound.RemoveAt(i);
            }
            else if (m_lstSound[i].m_dwSoundID == soundID)
            {
                currSound = i;
                break;
            }
        }

        if (currSound != -1)
        {
            // The old timer is stopped so it cannot clear the flag during the new playback: a 2 s
            // clip restarted at 1.5 s would otherwise read as stopped at 2 s, only 0.5 s into the
            // replay.
            if (m_lstSound[currSound].m_bPlaying)
            {
                m_lstSound[currSound].m_asSound.Stop();
                m_mono.StopCoroutine(m_lstSound[currSound].m_ieTimer);
            }

            // Loop is forced off because the same entry may have been created by PlayLoopSound.
            m_lstSound[currSound].m_asSound.loop = false;
            m_lstSound[currSound].m_asSound.Play();
            m_lstSound[currSound].m_asSound.volume = soundVolume;
            m_lstSound[currSound].m_bPlaying = true;

            m_lstSound[currSound].m_ieTimer = ChangeState(m_lstSound[currSound].m_fClipLength, m_lstSound[currSound]);
            m_mono.StartCoroutine(m_lstSound[currSound].m_ieTimer);

            return true;
        }
        else
        {
            SoundRefection sRef = new SoundRefection();
            sRef.m_dwSoundID = soundID;
            sRef.m_bPlaying = true;

            // Not kept across scene loads, so the object goes with the scene and its entry is
            // pruned on a later search.
            GameObject gRef = new GameObject("Sound_" + soundID);
            sRef.m_asSound = gRef.AddComponent<AudioSource>();
            sRef.m_asSound.loop = false;
            sRef.m_asSound.volume = soundVolume;

            AudioClip acSound;
            if (GetResourcesAudioById(soundID, out acSound))
            {
                sRef.m_asSound.clip = acSound;
                // The length stored here is what later replays of the same ID use for their
                // timers.
                sRef.m_fClipLength = sRef.m_asSound.clip.length;
                sRef.m_asSound.Play();

                sRef.m_ieTimer = ChangeState(sRef.m_fClipLength, sRef);
                m_mono.StartCoroutine(sRef.m_ieTimer);

                m_lstSound.Add(sRef);
                return true;
            }
            // When the clip cannot be loaded the entry is not stored and its GameObject goes.
            GameObject.Destroy(gRef);
            return false;
        }
    }

    /// <summary>
    /// Plays on a source the caller owns; no entry is stored and no timer runs, so the pool and
    /// StopLoopSound never see it. If the clip fails to load, the source keeps its old clip, with
    /// loop off and volume set.
    /// </summary>
    public void PlaySound(int soundID, AudioSource aSource)
    {
        if (!OpenSoundEffect)
            return;
        if (soundID == 0)
            return;

        SoundRefection sRef = new SoundRefection();
        sRef.m_dwSoundID = soundID;
        sRef.m_bPlaying = true;
        sRef.m_asSound = aSource;
        sRef.m_asSound.loop = false;
        sRef.m_asSound.volume = soundVolume;

        AudioClip acSound;
        if (GetResourcesAudioById(soundID, out acSound))
        {
            sRef.m_asSound.clip = acSound;
            sRef.m_fClipLength = sRef.m_asSound.clip.length;
            sRef.m_asSound.volume = soundVolume;
            sRef.m_asSound.Play();
        }
    }

    /// <summary>  
    /// 循环播放声音  
    /// </summary>  
    /// <param name="soundID">音效ID</param>  
    public void PlayLoopSound(int soundID)
    {
        if (!OpenSoundEffect)
            return;

        int currSound = -1;
        for (int i = m_lstSound.Count - 1; i >= 0; i--)
        {
            if (!m_lstSound[i].m_asSound)
            {
                m_lstSound.RemoveAt(i);
            }
            else if (m_lstSound[i].m_dwSoundID == soundID)
            {
                currSound = i;
                break;
            }
        }

        if (currSound != -1)
        {
            // An entry already flagged as playing is left alone; one that finished or was stopped
            // is switched to loop and restarted.
            if (!m_lstSound[currSound].m_bPlaying)
            {
                m_lstSound[currSound].m_asSound.loop = true;
                m_lstSound[currSound].m_asSound.volume = soundVolume;
                m_lstSound[currSound].m_asSound.Play();
                m_lstSound[currSound].m_bPlaying = true;
            }
        }
        else
        {
            SoundRefection sRef = new SoundRefection();
            sRef.m_dwSoundID = soundID;
            sRef.m_bPlaying = true;

            GameObject gRef = new GameObject("Sound_" + soundID);
            sRef.m_asSound = gRef.AddComponent<AudioSource>();
            // Unlike PlaySound, no timer is started, so the flag stays set until StopLoopSound
            // clears it.
            sRef.m_asSound.loop = true;
            AudioClip acSound;
            if (GetResourcesAudioById(soundID, out acSound))
            {
                sRef.m_asSound.clip = acSound;
                sRef.m_fClipLength = sRef.m_asSound.clip.length;
                sRef.m_asSound.Play();
                sRef.m_asSound.volume = soundVolume;

                m_lstSound.Add(sRef);
            }
            else
            {
                GameObject.Destroy(gRef);
            }
        }
    }
    /// <summary>  
    /// 停止循环的声音  
    /// </summary>  
    /// <param name="soundID">音效ID</param>  
    public void StopLoopSound(int soundID)
    {
        int currSound = -1;
        // An entry whose source was destroyed (by a scene change) is passed over; the play methods
        // drop it.
        for (int i = 0; i < m_lstSound.Count; i++)
        {
            if (m_lstSound[i].m_dwSoundID == soundID && m_lstSound[i].m_asSound)
            {
                currSound = i;
                break;
            }
        }

        if (currSound != -1)
        {
            // Only a flagged entry is stopped; a one-shot whose timer has already cleared the flag
            // is left as it is.
            if (m_lstSound[currSound].m_bPlaying)
            {
                m_lstSound[currSound].m_bPlaying = false;
                m_lstSound[currSound].m_asSound.Stop();
            }
        }
    }

    /// <summary>
    /// WaitForSeconds counts scaled time: a 1.2 s clip at Time.timeScale 0.5 keeps the flag set for
    /// 2.4 real seconds, and at timeScale 0 it is not cleared while paused.
    /// </summary>
    IEnumerator ChangeState(float time, SoundRefection sRef)
    {
        yield return new WaitForSeconds(time);

        sRef.m_bPlaying = false;
    }

    public void NormalBtnSound()
    {
        // Goes through the pooled path, so rapid clicks restart one source instead of stacking
        // copies.
        PlaySound(2023);
    }
    public void BackBtnSound()
    {
        PlaySound(2020);
    }
}
