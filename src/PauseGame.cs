/*
 * Pause menu controller. Pause and Resume set Time.timeScale to 0 or 1, swap the pause and play
 * buttons, play a TweenPosition forward or back and move the pause panel on or off screen. The two
 * mute indicators mirror the AudioController flags: Start sets them from storage, and Vol and
 * Music flip each indicator together with its stored flag.
 */
using UnityEngine;

public class PauseGame : MonoBehaviour
{
    public GameObject btn_play;
    public GameObject btn_pause;
    public GameObject mute_vol;
    public GameObject mute_music;
    public GameObject panel_pause;

    // Use this for initialization
    void Start()
    {
        // GetSound also applies the saved mute state to the main camera's AudioSource here.
        if (AudioController.GetSound())
        {
            mute_music.SetActive(false);
        }
        else
        {
            mute_music.SetActive(true);
        }

        if (AudioController.GetAudio())
        {
            mute_vol.SetActive(false);
        }
        else
        {
            mute_vol.SetActive(true);
        }
    }

    public void Pause()
    {
        Time.timeScale = 0;
        btn_pause.SetActive(false);
        btn_play.SetActive(true);
        GetComponent<TweenPosition>().Play(true);
        panel_pause.transform.localPosition = Vector3.zero;
    }

    public void Resume()
    {
        Time.timeScale = 1;
        btn_pause.SetActive(true);
        btn_play.SetActive(false);
        GetComponent<TweenPosition>().Play(false);
        panel_pause.transform.localPosition = new Vector3(2000, 0, 0);

    }

    public void ReturnGame()
    {
        GameObject.Find("_Scripts").GetComponent<RTSController>().ToMenu(GotoType.main);
    }

    public void Vol()
    {
        // An active indicator means the audio is currently off, so a click turns it back on.
        if (mute_vol.activeSelf)
        {
            mute_vol.SetActive(false);
            AudioController.SetAudio(true);
        }
        else
        {
            mute_vol.SetActive(true);
            AudioController.SetAudio(false);
        }
    }

    public void Music()
    {
        if (mute_music.activeSelf)
        {
            mute_music.SetActive(false);
            AudioController.SetSound(true);
        }
        else
        {
            mute_music.SetActive(true);
            AudioController.SetSound(false);
        }

    }

    void OnApplicationPause(bool pause)
    {
        // Pauses when the app goes to the background, unless game time is already stopped, so a
        // game that is already paused is not paused again.
        if (pause == true && Time.timeScale != 0)
        {
            Pause();
        }
    }
}
