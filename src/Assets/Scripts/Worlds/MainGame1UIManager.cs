/*
 * Shows the current world's animals one at a time. Two sprite slots take turns: on each change,
 * the hidden slot gets the new animal and slides in while the visible one slides out. animalIndex
 * is 1-based and wraps from 1 to the world's count. Once a slide ends, the name is updated and the
 * animal's sound plays after 0.3 s. A tap replays the sound unless one is already playing, and
 * BackToMenu destroys live sounds before showing the main menu and closing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainGame1UIManager : UIManagerBase
{
    /// <summary>
    /// Table lookups use animalIndex - 1, and sound and sprite names use the padded number itself.
    /// </summary>
    int animalIndex = 1;

    public UISprite[] animalSprites;
    public TweenPosition[] animalTps;
    public TweenPosition[] arrowTP;
    /// <summary>
    /// Which of the two tween slots (0 or 1) is currently centred; it flips after every slide.
    /// </summary>
    int curAnimalTpIndex;

    /// <summary>
    /// Holds sources that are still playing so MuteAnimalAudios can destroy them early.
    /// </summary>
    List<AudioSource> animalAudios = new List<AudioSource>();
    /// <summary>
    /// True from the start of PlayAudioAndDestroy until its clip ends or turns out to be missing;
    /// it stops a second sound from starting.
    /// </summary>
    bool animalAudioIsPlaying;

    /// <summary>
    /// Set when a slide begins and cleared in the incoming tween's finish callback.
    /// </summary>
    bool inputBlock;

    protected KeyCode DPAD_CENTER = (KeyCode)10;

    public static MainGame1UIManager ShowMainGameUI()
    {
        GameObject orgUIPanel = NGUITools.AddChild(GameManager.UIRoot, Resources.Load<GameObject>(PathTools.GetPathByUIType(UI_Prefab_Type_Enum.UI_Prefab_Type_MainGame1UI)));
        orgUIPanel.name = "MainGame1UIPanel";
        MainGame1UIManager mainGameUI = orgUIPanel.GetComponent<MainGame1UIManager>();
        mainGameUI.Init();

        return mainGameUI;
    }

    protected override void Init()
    {
        UpdateUI();
        base.Init();
    }

    void UpdateUI()
    {
        // Builds names such as "2_07" for world 2, animal 7, or "2_12" for animal 12; only slot 0
        // is filled at start.
        this["icon1"].Set(GameManager.WorldIndex + "_" + (animalIndex < 10 ? ("0" + animalIndex) : animalIndex.ToString()));
        animalSprites[0].MakePixelPerfect();

        this["scale1"].Set(GameManager.Instance.GetGameData().animalScaleArray[GameManager.WorldIndex - 1][animalIndex - 1]);
        this["name"].Set(GameManager.Instance.GetGameData().animalNameArray[GameManager.WorldIndex - 1][animalIndex - 1]);

        animalAudioIsPlaying = false;
        StartCoroutine(AutoPlayAudio());
    }

    void UpdateUIAnimation(int direction)
    {
        // With curAnimalTpIndex 0, slot 0 slides out and slot 1 slides in; with 1, the roles swap.
        int lastActiveIndex = curAnimalTpIndex == 0 ? 0 : 1;
        int activeIndex = curAnimalTpIndex == 0 ? 1 : 0;

        inputBlock = true;

        this["icon" + (activeIndex + 1)].Set(GameManager.WorldIndex + "_" + (animalIndex < 10 ? ("0" + animalIndex) : animalIndex.ToString()));
        animalSprites[activeIndex].MakePixelPerfect();

        this["scale" + (activeIndex + 1)].Set(GameManager.Instance.GetGameData().animalScaleArray[GameManager.WorldIndex - 1][animalIndex - 1]);

        // With direction +1, the old animal moves from x 0 to x 1000 and the new one enters from x
        // -1000; -1 mirrors both. y stays at -143.
        animalTps[lastActiveIndex].from = new Vector3(0, -143f);
        animalTps[lastActiveIndex].to = new Vector3(1000 * direction, -143f);
        // ResetToBeginning rewinds each tween to its new from value, so the same tween can replay
        // on every change.
        animalTps[lastActiveIndex].ResetToBeginning();
        animalTps[lastActiveIndex].PlayForward();
        // Clearing both finish lists keeps callbacks from earlier slides from piling up; only the
        // incoming tween gets a new one.
        animalTps[lastActiveIndex].onFinished.Clear();

        animalTps[activeIndex].from = new Vector3(1000 * -direction, -143f);
        animalTps[activeIndex].to = new Vector3(0, -143f);
        animalTps[activeIndex].ResetToBeginning();
        animalTps[activeIndex].PlayForward();
        animalTps[activeIndex].onFinished.Clear();
        // The name and sound change only after the new animal has arrived, not when the slide
        // starts.
        animalTps[activeIndex].AddOnFinished(() =>
        {
            inputBlock = false;
            this["name"].Set(GameManager.Instance.GetGameData().animalNameArray[GameManager.WorldIndex - 1][animalIndex - 1]);

            animalAudioIsPlaying = false;
            StartCoroutine(AutoPlayAudio());
        });

        curAnimalTpIndex = curAnimalTpIndex == 0 ? 1 : 0;
    }

    public void ChangeAnimal(string dir)
    {
        // dir comes as text; "1" steps forward and lights arrow 0, and any other number lights
        // arrow 1. Text that is not a number makes int.Parse throw.
        int direction = int.Parse(dir);
        animalIndex += direction;
        arrowTP[(direction == 1) ? 0 : 1].ResetToBeginning();
        arrowTP[(direction == 1) ? 0 : 1].PlayForward();

        // With 9 animals, 1 - 1 = 0 wraps to 9, and 9 + 1 = 10 wraps to 1.
        if (animalIndex < 1)
        {
            animalIndex = GameManager.AnimalCountArray[GameManager.WorldIndex - 1];
        }
        else if (animalIndex > GameManager.AnimalCountArray[GameManager.WorldIndex - 1])
        {
            animalIndex = 1;
        }

        // animalIndex is already updated, so the incoming slot shows the new animal.
        UpdateUIAnimation(direction);

        GameManager.Instance.GetAudioManager().PlayAudio(Audio_Type_Enum.Audio_Type_UIClick);
    }

    public void PlayAudio()
    {
        if (!animalAudioIsPlaying)
        {
            StopCoroutine(AutoPlayAudio());
            StartCoroutine(PlayAudioAndDestroy(GameManager.WorldIndex + "_" + (animalIndex < 10 ? ("0" + animalIndex) : animalIndex.ToString())));
        }
    }

    IEnumerator AutoPlayAudio()
    {
        // Destroys any sound still playing before the delay, so the previous animal's sound stops
        // when a slide ends.
        MuteAnimalAudios();

        yield return new WaitForSeconds(0.3f);

        if (!animalAudioIsPlaying)
        {
            StartCoroutine(PlayAudioAndDestroy(GameManager.WorldIndex + "_" + (animalIndex < 10 ? ("0" + animalIndex) : animalIndex.ToString())));
        }
    }

    IEnumerator PlayAudioAndDestroy(string audioName)
    {
        animalAudioIsPlaying = true;

        // Resolves to "Audios/" plus the padded name, e.g. "Audios/2_07".
        AudioClip ac = Resources.Load<AudioClip>(GameManager.Instance.GetAudioManager().GetPathByAudioName(audioName));

        if (ac == null)
        {
            // Clearing the flag on a missing clip lets a later tap try again.
            animalAudioIsPlaying = false;
            yield break;
        }

        GameObject g = new GameObject();
        g.name = ac.name;
        AudioSource aSource = g.AddComponent<AudioSource>();
        aSource.volume = 1f;
        aSource.loop = false;
        aSource.clip = ac;
        aSource.playOnAwake = false;
        aSource.Play();

        // Registered only while playing; after the clip's length it is removed and destroyed.
        animalAudios.Add(aSource);

        yield return new WaitForSeconds(ac.length);

        animalAudios.Remove(aSource);
        Destroy(g);

        animalAudioIsPlaying = false;
    }

    void MuteAnimalAudios()
    {
        // Walks backwards because items are removed during the loop, which keeps the lower indices
        // valid.
        for (int i = animalAudios.Count - 1; i >= 0; i--)
        {
            Destroy(animalAudios[i].gameObject);
            animalAudios.Remove(animalAudios[i]);
        }
    }

    public void BackToMenu()
    {
        // Stops live sounds first so they do not keep playing after the panel closes.
        MuteAnimalAudios();

        MainMenuUIManager.ShowMainMenuUI();
        Close();

        GameManager.Instance.GetAudioManager().PlayAudio(Audio_Type_Enum.Audio_Type_UIClick);
    }

    private void Update()
    {
        
    }
}
