/*
 * Plays every sound through one scene-wide instance reached as AudioManager.Ins. A caller picks a
 * sound with three indices: the AudioSource in audioSources, the clip array (library), and the
 * clip within that array. PA announcements go to every PAsystem speaker at once. A coroutine
 * started in Awake drops a random event clip onto source 0 every few minutes, and the reverb
 * methods switch the preset on PlayerZone.
 */
using UnityEngine;
using System.Collections;

public class AudioManager : MonoBehaviour {

    /// <summary>
    /// Set in Awake, so if two AudioManagers load, the one that wakes last wins.
    /// </summary>
    public static AudioManager Ins;
    public AudioReverbZone PlayerZone;
    bool notInZone;

    /// <summary>
    /// Indexed by the source argument of PlaySound and StopSound; element 0 is also overwritten by
    /// the random event coroutine.
    /// </summary>
    [Header("Audio Sources")] public AudioSource[] audioSources;

    [Header("Audio Clips")] public AudioClip[] generic;
    public AudioClip[] puzzleRooms;
    public AudioClip[] eventClips;
    public AudioClip[] allBound;
    public AudioClip[] numberStation;
    public AudioClip[] Monster;
    public AudioClip[] mechanical;

    [Header("PA System")]
    public AudioSource[] PAsystem;
    public AudioClip[] pa;

    int playKey;

    void Awake () {

        Ins = this;
        

        StartCoroutine("RandomSoundCount");

    }

    IEnumerator RandomSoundCount()
    {
        // Awake starts this before OnEnable, while isActiveAndEnabled is still false.
        yield return null;
        while (isActiveAndEnabled)
        {
            // The wait is 300 to 900 seconds, so an event sound plays roughly every 5 to 15
            // minutes, replacing whatever source 0 was playing and keeping its last loop setting.
            yield return new WaitForSeconds(Random.Range(300.0f, 900.0f));
            // The integer Random.Range excludes its upper bound, so every index from 0 to
            // eventClips.Length - 1 can come up; an empty array throws here.
            audioSources[0].clip = eventClips[Random.Range(0, eventClips.Length)];
            audioSources[0].Play();
        }
    }

    /// <summary>
    /// Sets the same loop flag and pa clip on every PAsystem speaker and starts them all,
    /// restarting any that were already playing.
    /// </summary>
    public void PlayPA(int clip, bool loop)
    {
        
        foreach (AudioSource a in PAsystem)
        {
            if (loop)
            {
                a.loop = true;
            }
            else if (!loop)
            {
                a.loop = false;
            }

            a.clip = pa[clip];
            a.Play();
        }
    }

    /// <summary>
    /// library selects the clip array: 0 generic, 1 puzzleRooms, 2 eventClips, 3 allBound, 4
    /// numberStation, 5 Monster, 6 pa, 7 mechanical; any other value does nothing. For example
    /// PlaySound(2, 3, 5, true) loops Monster[3] on audioSources[2] and cuts off what that source
    /// was playing.
    /// </summary>
    public void PlaySound(int source, int clip, int library = 0, bool loop = false)
    {
        switch (library)
        {
            case 0:
                if (loop)
                {
                    audioSources[source].loop = true;
                }
                else if (!loop)
                {
                    audioSources[source].loop = false;
                }
                
                audioSources[source].clip = generic[clip];
                audioSources[source].Play();
                break;
            case 1:
                if (loop)
                {
                    audioSources[source].loop = true;
                }
                else if (!loop)
                {
                    audioSources[source].loop = false;
                }
                
                audioSources[source].clip = puzzleRooms[clip];
                audioSources[source].Play();
                break;
            case 2:
                if (loop)
                {
                    audioSources[source].loop = true;
                }
                else if (!loop)
                {
                    audioSources[source].loop = false;
                }
                
                audioSources[source].clip = eventClips[clip];
                audioSources[source].Play();
                break;
            case 3:
                if (loop)
                {
                    audioSources[source].loop = true;
                }
                else if (!loop)
                {
                    audioSources[source].loop = false;
                }
                
                audioSources[source].clip = allBound[clip];
                audioSources[source].Play();
                break;
            case 4:
                if (loop)
                {
                    audioSources[source].loop = true;
                }
                else if (!loop)
                {
                    audioSources[source].loop = false;
                }
               
                audioSources[source].clip = numberStation[clip];
                audioSources[source].Play();
                break;
            case 5:
                if (loop)
                {
                    audioSources[source].loop = true;
                }
                else if (!loop)
                {
                    audioSources[source].loop = false;
                }
                
                audioSources[source].clip = Monster[clip];
                audioSources[source].Play();
                break;
            case 6:
                if (loop)
                {
                    audioSources[source].loop = true;
                }
                else if (!loop)
                {
                    audioSources[source].loop = false;
                }
                
                // Library 6 plays a PA clip on one ordinary source rather than through the
                // PAsystem speakers.
                audioSources[source].clip = pa[clip];
                audioSources[source].Play();
                break;
            case 7:
                if (loop)
                {
                    audioSources[source].loop = true;
                }
                else if (!loop)
                {
                    audioSources[source].loop = false;
                }

                audioSources[source].clip = mechanical[clip];
                audioSources[source].Play();
                break;
        }
    }

    /// <summary>
    /// Stops whatever audioSources[source] is playing; the source keeps its clip and loop flag.
    /// </summary>
    public void StopSound(int source, int clip, int library = 0)
    {
        audioSources[source].Stop();
    }

    /// <summary>
    /// Keys 1 to 4 map to StoneCorridor, Hallway, Off and PaddedCell; any other key leaves the
    /// current preset in place.
    /// </summary>
    public void ChangeReverbZone(int key)
    {
        switch (key)
        {
            case 1:
                PlayerZone.reverbPreset = AudioReverbPreset.StoneCorridor;
                break;
            case 2:
                PlayerZone.reverbPreset = AudioReverbPreset.Hallway;
                break;
            case 3:
                PlayerZone.reverbPreset = AudioReverbPreset.Off;
                break;
            case 4:
                PlayerZone.reverbPreset = AudioReverbPreset.PaddedCell;
                break;
        }
    }

    /// <summary>
    /// Concerthall is the preset used as default, and no numbered key in ChangeReverbZone restores
    /// it.
    /// </summary>
    public void SetToDefaultReverb()
    {
        PlayerZone.reverbPreset = AudioReverbPreset.Concerthall;
    }
}
