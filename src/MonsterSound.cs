/*
 * Plays a clip, chosen by index from one shared array, on either the face or the body audio
 * source.
 */
using UnityEngine;

public class MonsterSound : MonoBehaviour
{
    public AudioSource monsterFace;
    public AudioSource monsterBody;

    public AudioClip[] sounds;

    public void BodySounds(int key)
    {
        monsterBody.clip = sounds[key];
        monsterBody.Play();
    }

    public void FaceSounds(int key)
    {
        monsterFace.clip = sounds[key];
        monsterFace.Play();
    }
}
