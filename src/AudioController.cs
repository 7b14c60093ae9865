/*
 * Stores two on/off preferences in PlayerPrefs as 1 or -1. For the sound preference it also mutes
 * or unmutes the AudioSource on the main camera.
 */
using UnityEngine;

public static class AudioController
{
    public static void SetAudio(bool audio)
    {
        if (audio)
        {
            PlayerPrefs.SetInt("Play_audio",1);
        }
        else
        {
            PlayerPrefs.SetInt("Play_audio",-1);
        }
    }
    public static bool GetAudio()
    {
        int audio = PlayerPrefs.GetInt("Play_audio");
        // Only -1 means off. An absent key returns 0, so a fresh install reads as on.
        if (audio == -1)
        {
            return false;
        }
        return true;
    }

    public static void SetSound(bool sound)
    {
        if (sound)
        {
            Camera.main.gameObject.GetComponent<AudioSource>().mute=false;
            PlayerPrefs.SetInt("Play_Sound", 1);
        }
        else
        {
            Camera.main.gameObject.GetComponent<AudioSource>().mute=true;
            PlayerPrefs.SetInt("Play_Sound", -1);
        }
    }

    public static bool GetSound()
    {
        int sound = PlayerPrefs.GetInt("Play_Sound");
        // Reading also applies the stored state to the camera's AudioSource, so the caller gets
        // the mute synced as a side effect.
        if (sound == -1)
        {
            Camera.main.gameObject.GetComponent<AudioSource>().mute=true;
            return false;
        }
        Camera.main.gameObject.GetComponent<AudioSource>().mute=false;
        return true;
    }
}
