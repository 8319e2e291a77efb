using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps what would sound: the background music and the effects playing. There is no sound
/// device, so nothing is heard; the settings (PlayerPrefs "SoundBg", "SoundEffect") are honoured.
/// </summary>
public class MusicManager : MonoBehaviour
{
    private static MusicManager mInstance;

    public string curBGM = string.Empty;
    // The music before Stop, for RePlay.
    public string lastBGM = string.Empty;
    public List<string> playing = new List<string>();

    public static MusicManager instance
    {
        get
        {
            if (mInstance == null)
            {
                GameObject go = new GameObject("MusicManager");
                DontDestroyOnLoad(go);
                mInstance = go.AddComponent<MusicManager>();
            }
            return mInstance;
        }
    }

    public void Play(string name, Transform where = null)
    {
        if (string.IsNullOrEmpty(name) || PlayerPrefs.GetInt("SoundEffect", 1) == 0)
        {
            return;
        }
        playing.Add(name);
    }

    public void PlayMusic(string name)
    {
        if (string.IsNullOrEmpty(name))
        {
            return;
        }
        lastBGM = name;
        curBGM = PlayerPrefs.GetInt("SoundBg", 1) == 1 ? name : string.Empty;
    }

    public void Stop(string name)
    {
        playing.Remove(name);
        if (name == curBGM)
        {
            curBGM = string.Empty;
        }
    }

    // Stops the music, fading out over fadeTime seconds on a device.
    public void StopMusic(float fadeTime)
    {
        curBGM = string.Empty;
    }

    public void StopAllBattleBGmusic()
    {
        if (curBGM.StartsWith("BG_Fight") || curBGM.Contains("PVE") || curBGM.Contains("PVP"))
        {
            curBGM = string.Empty;
        }
    }

    public void StopAll()
    {
        playing.Clear();
        curBGM = string.Empty;
    }

    public void RePlay()
    {
        PlayMusic(lastBGM);
    }

    public void RandomPlayPVE()
    {
        PlayMusic(Random.Range(0, 2) == 0 ? AudioConfig.BG_Fight : AudioConfig.BG_Fight_1);
    }
}
