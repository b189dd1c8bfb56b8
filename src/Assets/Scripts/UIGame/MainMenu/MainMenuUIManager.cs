/*
 * Runs the storybook main menu: a cover that opens into a menu where the player picks one of three
 * game modes and flips between seven map areas, then launches the chosen game. ShowMainMenuUI
 * creates the panel and calls Init, which sets GameManager.WorldIndex from areaIndex and scatters
 * seven random animals on the current map. Enter does one of two things: while on the cover it
 * turns to the menu and may run one tutorial step, and once on the menu it opens the game for
 * modeIndex and closes the panel. ChangeArea starts tweens and sets blockBtn, while the
 * tween-finished handlers swap the map art and clear blockBtn.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 游戏主菜单UI管理类
/// </summary>
public class MainMenuUIManager : UIManagerBase
{

    public UISprite map;

    public UISprite mapShodow;

    public TweenScale[] modebtnTS;

    public TweenPosition[] arrowbtnTP;

    public GameObject mapTS;

    public GameObject[] bookpage;

    public TweenRotation book2;

    /// <summary>
    /// Map tints picked in OnMapTsOnFinished: area4 for areaIndex 6, area3 for 5, area2 for 1, and
    /// area1 for every other area.
    /// </summary>
    private Color area1 = new Color(0.67058825f, 0.7921569f, 0.33333334f);

    private Color area2 = new Color(0.95686275f, 0.93333334f, 0.4627451f);

    private Color area3 = new Color(0.91764706f, 0.7058824f, 0.42352942f);

    private Color area4 = Color.white;

    /// <summary>
    /// The TweenScale components on mapTS, read in InitUI: [0] plays when the area changes, and [1]
    /// plays after the map art is swapped.
    /// </summary>
    private TweenScale[] mapTSs;

    /// <summary>
    /// 0 while the cover is shown and 1 once Enter has opened the book; ChangeMode and ChangeArea
    /// do nothing until it is 1.
    /// </summary>
    private int menuIndex;

    /// <summary>
    /// Compared with GameMode_Type values in Enter, and used as a 0-based index into modebtnTS and
    /// the 1-based "mode" entries.
    /// </summary>
    private int modeIndex = 0;

    /// <summary>
    /// 0-based area from 0 to 6 that wraps around; the 1-based GameManager.WorldIndex is always set
    /// to areaIndex + 1.
    /// </summary>
    private int areaIndex;

    /// <summary>
    /// Countdown shared by both selection loops in UpdateMapAnimal; it is reset to 7 before each
    /// loop.
    /// </summary>
    private int animalCount = 7;

    public Transform[] animalPosArray;

    public UISprite[] animalSpriteArray;

    public List<int> animalIdList = new List<int>();

    private List<int> animalPosList = new List<int>();

    private bool isGuiding;

    /// <summary>
    /// Set when an area change starts and cleared in OnMapTsOnFinished1, so a second arrow press
    /// during the tweens is ignored.
    /// </summary>
    private bool blockBtn;

    /// <summary>
    /// 显示主菜单界面
    /// </summary>
    public static MainMenuUIManager ShowMainMenuUI()
    {
        // Loads the main menu prefab by UI type and parents it under the UI root; Init is called
        // before the manager is returned.
        GameObject _obj = NGUITools.AddChild(GameManager.UIRoot, Resources.Load<GameObject>(PathTools.GetPathByUIType(UI_Prefab_Type_Enum.UI_Prefab_Type_MainMenuUI)));
        _obj.name = "MainMenuUIPanel";
        MainMenuUIManager _mainMenuUI = _obj.GetComponent<MainMenuUIManager>();
        _mainMenuUI.Init();
        return _mainMenuUI;
    }

    /// <summary>
    /// 初始化
    /// </summary>
    protected override void Init()
    {
        InitUI();
        base.Init();
    }

    /// <summary>
    /// 初始化UI
    /// </summary>
    private void InitUI()
    {
        // WorldIndex must be set before UpdateMapAnimal, because that method reads it to choose
        // the animal pool and spawn points.
        GameManager.WorldIndex = areaIndex + 1;
        mapTSs = mapTS.GetComponents<TweenScale>();
        UpdateMapAnimal();
        GameManager.Instance.GetAudioManager().PlayBGM(Audio_Type_Enum.Audio_Type_UIBgm);
    }

    /// <summary>
    /// 打开书本
    /// </summary>
    public void Enter()
    {
        // 如果处于封面
        if (menuIndex == 0)
        {
            // 翻至主菜单
            menuIndex = 1;
            this["page1"].target.gameObject.SetActive(false);
            bookpage[0].SetActive(false);
            bookpage[1].SetActive(true);
            // Tutorial progress is kept in the "guide" PlayerPref: 0 shows guider1 and stores 1, 1
            // selects mode 1 and shows guider2, 2 selects mode 2 and shows guider3; at 3 or more
            // no guide appears.
            if (PlayerPrefs.GetInt("guide") == 0)
            {
                isGuiding = true;
                this["guider1"].target.gameObject.SetActive(true);
                PlayerPrefs.SetInt("guide", 1);
            }
            else if (PlayerPrefs.GetInt("guide") == 1)
            {
                isGuiding = true;
                ChangeMode("1");
                this["guider2"].target.gameObject.SetActive(true);
                PlayerPrefs.SetInt("guide", 2);
            }
            else if (PlayerPrefs.GetInt("guide") == 2)
            {
                isGuiding = true;
                ChangeMode("2");
                this["guider3"].target.gameObject.SetActive(true);
                PlayerPrefs.SetInt("guide", 3);
            }
            GameManager.Instance.GetAudioManager().PlayAudio(Audio_Type_Enum.Audio_Type_UIClick);
        }
        else
        {
            // If modeIndex matches none of these cases, no game opens, but the menu is still
            // closed below.
            switch (modeIndex)
            {
                case (int)GameMode_Type.GameMode_Type_Bang:
                    MainGame1UIManager.ShowMainGameUI();
                    break;

                case (int)GameMode_Type.GameMode_Type_Path:
                    MainGame2UIManager.ShowMainGameUI();
                    break;

                case (int)GameMode_Type.GameMode_Type_Flip:
                    MainGame3UIManager.ShowMainGameUI();
                    break;
            }
            if (AudioManager.bgm != null)
            {
                Destroy(AudioManager.bgm);
            }
            Close();
            GameManager.Instance.GetAudioManager().PlayAudio(Audio_Type_Enum.Audio_Type_UIClick);
        }
    }

    /// <summary>
    /// 改变游戏模式
    /// </summary>
    public void ChangeMode(string mode)
    {
        if (menuIndex != 1)
        {
            return;
        }
        // The old index is kept so the previous button can be shrunk back. For example, going from
        // mode 0 to mode 2 sets "mode1" to 0.85 scale and "mode3" to full scale.
        int _index = modeIndex;
        modeIndex = int.Parse(mode);
        this["mode" + (_index + 1)].Set(Vector3.one * 0.85f);
        this["mode" + (modeIndex + 1)].Set(Vector3.one);
        modebtnTS[modeIndex].ResetToBeginning();
        modebtnTS[modeIndex].PlayForward();
        GameManager.Instance.GetAudioManager().PlayAudio(Audio_Type_Enum.Audio_Type_UIClick);
        // menuIndex is 1 here, so Enter takes its launch branch, and picking a mode starts that
        // mode's game.
        Enter();
    }

    public void ChangeArea(string dir)
    {
        if (menuIndex != 1)
        {
            return;
        }
        int direction = int.Parse(dir);
        // 1-based target area, wrapped to 1..7. From areaIndex 0 with dir -1 the sum is 0, which
        // becomes 7. From areaIndex 6 with dir 1 the sum is 8, which becomes 1.
        GameManager.TempWorldIndex = areaIndex + direction + 1;
        if (GameManager.TempWorldIndex < 1)
        {
            GameManager.TempWorldIndex = 7;
        }
        else if (GameManager.TempWorldIndex > 7)
        {
            GameManager.TempWorldIndex = 1;
        }
        // When the target's "map" + n PlayerPref is 0, the whole move is passed to
        // AdPopup.ShowAdPopup as a callback and this call returns; otherwise the move runs at once
        // below.
        if (PlayerPrefs.GetInt("map" + GameManager.TempWorldIndex) == 0)
        {
            AdPopup.ShowAdPopup(() =>
            {
                if (blockBtn)
                {
                    return;
                }
                blockBtn = true;
                areaIndex += direction;
                if (areaIndex < 0)
                {
                    areaIndex = 6;
                }
                else if (areaIndex > 6)
                {
                    areaIndex = 0;
                }
                // The book tilts 1.25 degrees against the direction: dir 1 gives a z of -1.25.
                book2.to = new Vector3(0f, 0f, -direction * 1.25f);
                book2.ResetToBeginning();
                book2.PlayForward();
                // Left arrow tween (index 0) for direction -1, right arrow tween (index 1)
                // otherwise.
                arrowbtnTP[(direction == -1) ? 0 : 1].ResetToBeginning();
                arrowbtnTP[(direction == -1) ? 0 : 1].PlayForward();
                // Only the first map scale tween plays here; the sprite, tint, name and animals
                // change in OnMapTsOnFinished.
                mapTSs[0].ResetToBeginning();
                mapTSs[0].PlayForward();
                GameManager.WorldIndex = areaIndex + 1;
                GameManager.Instance.GetAudioManager().PlayAudio(Audio_Type_Enum.Audio_Type_UIClick);
            });
            return;
        }
        if (blockBtn)
        {
            return;
        }
        blockBtn = true;
        areaIndex += direction;
        if (areaIndex < 0)
        {
            areaIndex = 6;
        }
        else if (areaIndex > 6)
        {
            areaIndex = 0;
        }
        book2.to = new Vector3(0f, 0f, -direction * 1.25f);
        book2.ResetToBeginning();
        book2.PlayForward();
        arrowbtnTP[(direction == -1) ? 0 : 1].ResetToBeginning();
        arrowbtnTP[(direction == -1) ? 0 : 1].PlayForward();
        mapTSs[0].ResetToBeginning();
        mapTSs[0].PlayForward();
        // Updated before OnMapTsOnFinished runs UpdateMapAnimal, so the animals come from the new
        // world.
        GameManager.WorldIndex = areaIndex + 1;
        GameManager.Instance.GetAudioManager().PlayAudio(Audio_Type_Enum.Audio_Type_UIClick);
    }

    public void OnMapTsOnFinished()
    {
        if (areaIndex == 6)
        {
            map.color = area4;
        }
        else if (areaIndex == 5)
        {
            map.color = area3;
        }
        else if (areaIndex == 1)
        {
            map.color = area2;
        }
        else
        {
            map.color = area1;
        }
        // Map and shadow sprites are named "map1" to "map7", from the 0-based areaIndex plus one.
        map.spriteName = "map" + (areaIndex + 1);
        map.MakePixelPerfect();
        mapShodow.spriteName = "map" + (areaIndex + 1);
        mapShodow.MakePixelPerfect();
        this["name"].Set(GameManager.Instance.GetGameData().areaNameArray[areaIndex]);
        UpdateMapAnimal();
        // Starts the second scale tween on the swapped map; OnMapTsOnFinished1 then clears
        // blockBtn.
        mapTSs[1].ResetToBeginning();
        mapTSs[1].PlayForward();
    }

    public void OnMapTsOnFinished1()
    {
        blockBtn = false;
    }

    /// <summary>
    /// Picks seven distinct animal ids in [0, AnimalCountArray[WorldIndex - 1]) and seven distinct
    /// spawn points among the children of animalPosArray[WorldIndex - 1]. Each pick is random and
    /// retried on duplicates, so each loop ends only if at least seven choices exist.
    /// </summary>
    private void UpdateMapAnimal()
    {
        int _animalIndex = 0;
        animalCount = 7;
        animalIdList.Clear();
        while (animalCount > 0)
        {
            _animalIndex = UnityEngine.Random.Range(0, GameManager.AnimalCountArray[GameManager.WorldIndex - 1]);
            if (!animalIdList.Contains(_animalIndex))
            {
                animalIdList.Add(_animalIndex);
                animalCount--;
            }
        }
        for (int i = 0; i < animalSpriteArray.Length; i++)
        {
            // Sprite names are world plus a two-digit 1-based id: world 3 with id 4 gives "3_05",
            // and id 11 gives "3_12".
            animalSpriteArray[i].spriteName = GameManager.WorldIndex + "_" + ((animalIdList[i] + 1 < 10) ? ("0" + (animalIdList[i] + 1)) : (animalIdList[i] + 1).ToString());
            animalSpriteArray[i].MakePixelPerfect();
            // Scale comes from a per-world, per-animal table, indexed by the 0-based world and the
            // raw animal id.
            animalSpriteArray[i].transform.localScale = GameManager.Instance.GetGameData().animalScaleArray[GameManager.WorldIndex - 1][animalIdList[i]];
        }
        animalCount = 7;
        animalPosList.Clear();
        while (animalCount > 0)
        {
            _animalIndex = UnityEngine.Random.Range(0, animalPosArray[GameManager.WorldIndex - 1].childCount);
            if (!animalPosList.Contains(_animalIndex))
            {
                animalPosList.Add(_animalIndex);
                // 7 - animalCount turns the countdown into slot 0..6. The spawn point's local
                // position is multiplied by 10.
                animalSpriteArray[7 - animalCount].transform.localPosition = animalPosArray[GameManager.WorldIndex - 1].GetChild(_animalIndex).localPosition * 10f;
                animalCount--;
            }
        }
    }

    public void OnBook1TsFinished()
    {
        GameManager.Instance.GetAudioManager().PlayAudio(Audio_Type_Enum.Audio_Type_UILogo);
    }

    public void OnBook2TsFinished()
    {
        // Shows the second page once the book tween finishes.
        this["page2"].target.gameObject.SetActive(true);
    }

    private void Update()
    {
    }

    protected KeyCode DPAD_CENTER = (KeyCode)10;
}
