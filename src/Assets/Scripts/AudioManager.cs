/*
 * Loads sound clips from Resources by enum, caches them per enum value and plays them through
 * temporary GameObjects. A one-shot clip gets its own AudioSource at full volume, which is
 * destroyed after the clip's length. Background music keeps a single looping source in the static
 * bgm field and destroys the previous one first. A missing clip is neither cached nor played, so a
 * later call tries the load again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    /// <summary>
    /// PlayAudio and PlayBGM share this cache, so one enum value resolves to the same clip in both
    /// paths.
    /// </summary>
    private Dictionary<Audio_Type_Enum, AudioClip> loadedAudio = new Dictionary<Audio_Type_Enum, AudioClip>();

    private string AudioPath = "Audios/";

    /// <summary>
    /// The only background music source; it is static, so every AudioManager replaces the same one.
    /// </summary>
    public static AudioSource bgm;

    public string GetPathByAudioType(Audio_Type_Enum audioType)
    {
        // Enum values without a case keep this empty path and only log in the editor.
        string path = "";

        switch (audioType)
        {
            case Audio_Type_Enum.Audio_Type_UIBgm:
                path = AudioPath + "ui_bgm";
                break;
            case Audio_Type_Enum.Audio_Type_UIClick:
                path = AudioPath + "ui_click";
                break;
            case Audio_Type_Enum.Audio_Type_UILogo:
                path = AudioPath + "ui_logo";
                break;
            case Audio_Type_Enum.Audio_Type_UITurnCard:
                path = AudioPath + "ui_turncard";
                break;
            case Audio_Type_Enum.Audio_Type_UITurnCardWrong:
                path = AudioPath + "ui_turncardwrong";
                break;
            case Audio_Type_Enum.Audio_Type_UISelectRight:
                path = AudioPath + "ui_selectright";
                break;
            case Audio_Type_Enum.Audio_Type_UISelectWrong:
                path = AudioPath + "ui_selectwrong";
                break;
            default:
                MyDebug.Log(audioType.ToString() + " Path is Null!");
                break;
        }

        return path;
    }

    public string GetPathByAudioName(string audioName)
    {
        return AudioPath + audioName;
    }

    public void PlayAudio (Audio_Type_Enum audioType)
    {
        // The first request for a value loads its clip and keeps it, so later requests skip
        // Resources.Load.
        if (!loadedAudio.ContainsKey(audioType))
        {
            AudioClip ac = Resources.Load<AudioClip>(GetPathByAudioType(audioType));
            if (ac != null)
            {
                loadedAudio.Add(audioType, ac);
            }
            else
            {
                // Nothing is added to the cache when the load returns null, so each later call
                // repeats the load.
                return;
            }
        }

        PlayAudio(loadedAudio[audioType]);
    }

    /// <summary>
    /// Loads and caches exactly as PlayAudio does, but hands the clip to the looping music path.
    /// </summary>
    public void PlayBGM(Audio_Type_Enum audioType)
    {
        if (!loadedAudio.ContainsKey(audioType))
        {
            AudioClip ac = Resources.Load<AudioClip>(GetPathByAudioType(audioType));
            if (ac != null)
            {
                loadedAudio.Add(audioType, ac);
            }
            else
            {
                return;
            }
        }

        PlayBGM(loadedAudio[audioType]);
    }

    private void PlayAudio(AudioClip ac)
    {
        // Run as a coroutine because the temporary object must outlive this call until the clip
        // ends.
        StartCoroutine(PlayAudioAndDestroy(ac));
    }

    private void PlayBGM(AudioClip ac)
    {
        PlayBGMAndDestroy(ac);
    }

    IEnumerator PlayAudioAndDestroy(AudioClip ac)
    {
        GameObject g = new GameObject();
        g.name = ac.name;
        AudioSource aSource = g.AddComponent<AudioSource>();
        aSource.volume = 1f;
        aSource.loop = false;
        aSource.clip = ac;
        aSource.playOnAwake = false;
        aSource.Play();
        // Waits the clip's full length before destroying its object, so overlapping calls each get
        // their own source.
        yield return new WaitForSeconds(ac.length);
        Destroy(g);
    }

    void PlayBGMAndDestroy(AudioClip ac)
    {
        if (bgm != null)
        {
            // Destroys the old music object before creating the new one, so only one track loops
            // at a time.
            Destroy(bgm.gameObject);
        }
        GameObject g = new GameObject();
        g.name = ac.name;
        AudioSource aSource = g.AddComponent<AudioSource>();
        // Music plays at a quarter volume, while one-shot clips play at 1.
        aSource.volume = 0.25f;
        aSource.loop = true;
        aSource.clip = ac;
        aSource.playOnAwake = false;
        aSource.Play();

        bgm = aSource;
    }

    void OnDestroy()
    {
        // Frees clips no longer referenced once this manager is destroyed.
        Resources.UnloadUnusedAssets();
    }
}
