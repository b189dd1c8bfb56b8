/*
 * Builds a popup that previews one world's animals and, once an ad has played, sets that world's
 * map flag. ShowAdPopup instantiates the prefab under GameManager.UIRoot, stores the callback and
 * calls Init, which tints and names the map and places seven distinct random animals on seven
 * distinct random position slots. Every lookup uses GameManager.TempWorldIndex, which is 1-based,
 * so arrays are read at TempWorldIndex - 1. PlayAd hands a completion action to AndroidInterface
 * that writes the flag, runs the stored callback and closes the popup.
 */
using System.Collections.Generic;
using UnityEngine;

public class AdPopup : UIManagerBase
{
    public Transform[] animalPosArray;
    public UISprite[] animalSpriteArray;
    public UISprite map;
    public UISprite mapShodow;
    /// <summary>
    /// Assigned by ShowAdPopup before Init runs and invoked only from PlayAd's completion action;
    /// it may be null, so it is called with ?.
    /// </summary>
    System.Action onAdPlayed;

    public List<int> animalIdList = new List<int>();
    List<int> animalPosList = new List<int>();
    /// <summary>
    /// Used as a countdown by both selection loops in UpdateMapAnimal and reset to 7 before each
    /// one.
    /// </summary>
    int animalCount = 7;

    Color area1 = new Color(171f / 255f, 202f / 255f, 85f / 255f);
    Color area2 = new Color(244f / 255f, 238f / 255f, 118f / 255f);
    Color area3 = new Color(234f / 255f, 180f / 255f, 108f / 255f);
    Color area4 = Color.white;

    public static void ShowAdPopup(System.Action onAdPlayed)
    {
        GameObject uiWin = NGUITools.AddChild(GameManager.UIRoot, Resources.Load<GameObject>(PathTools.GetPathByUIType(UI_Prefab_Type_Enum.UI_Prefab_Type_AdPopup)));
        uiWin.name = "AdPopup";
        AdPopup adpopup = uiWin.GetComponent<AdPopup>();
        adpopup.onAdPlayed = onAdPlayed;
        adpopup.Init();
    }

    protected override void Init()
    {
        InitUI();
        base.Init();
    }

    void InitUI()
    {
        UpdateMapAnimal();
    }

    void UpdateMapAnimal()
    {
        //背景图
        if ((GameManager.TempWorldIndex - 1) == 6)
        {
            // TempWorldIndex 7 gets white, 6 gets area3, 2 gets area2, and every other world gets
            // area1; for example, TempWorldIndex 4 falls through to area1.
            map.color = area4;
        }
        else if ((GameManager.TempWorldIndex - 1) == 5)
        {
            map.color = area3;
        }
        else if ((GameManager.TempWorldIndex - 1) == 1)
        {
            map.color = area2;
        }
        else
        {
            map.color = area1;
        }

        // The map and its shadow use the same sprite name, e.g. "map3" for world 3;
        // MakePixelPerfect resizes each sprite to its new image.
        map.spriteName = "map" + GameManager.TempWorldIndex;
        map.MakePixelPerfect();

        mapShodow.spriteName = "map" + GameManager.TempWorldIndex;
        mapShodow.MakePixelPerfect();

        this["name"].Set(GameManager.Instance.GetGameData().areaNameArray[GameManager.TempWorldIndex - 1]);
        // The area name is wrapped in NGUI colour tags, so only the name is drawn in the [FFED00]
        // colour.
        this["title"].Set(string.Format("看视频获得[FFED00]{0}[-]动物", GameManager.Instance.GetGameData().areaNameArray[GameManager.TempWorldIndex - 1]));

        int index = 0;

        // Draws ids from 0 to count-1 until seven distinct ones are collected. The loop ends only
        // if the world has at least seven animals, which every AnimalCountArray entry meets, since
        // the smallest is 7.
        animalCount = 7;
        animalIdList.Clear();
        while (animalCount > 0)
        {
            //动物
            index = Random.Range(0, GameManager.AnimalCountArray[GameManager.TempWorldIndex - 1]);
            if (!animalIdList.Contains(index))
            {
                animalIdList.Add(index);
                animalCount--;
            }
        }

        for (int i = 0; i < animalSpriteArray.Length; i++)
        {
            // Sprite names are the world index, an underscore and the 1-based id padded to two
            // digits: world 3 with id 4 gives "3_05", and id 11 gives "3_12".
            animalSpriteArray[i].spriteName = GameManager.TempWorldIndex + "_" + (animalIdList[i] + 1 < 10 ? ("0" + (animalIdList[i] + 1)) : (animalIdList[i] + 1).ToString());
            animalSpriteArray[i].MakePixelPerfect();

            // The scale comes from the per-world table, indexed by the zero-based animal id.
            animalSpriteArray[i].transform.localScale = GameManager.Instance.GetGameData().animalScaleArray[GameManager.TempWorldIndex - 1][animalIdList[i]];
        }

        //npc坐标
        animalCount = 7;
        animalPosList.Clear();
        // Picks seven distinct child slots of the world's position holder, so that holder needs at
        // least seven children. 7 - animalCount walks sprites 0 to 6 in order, so together with
        // the loop above the sprite array must hold exactly seven entries.
        while (animalCount > 0)
        {
            index = Random.Range(0, animalPosArray[GameManager.TempWorldIndex - 1].childCount);
            if (!animalPosList.Contains(index))
            {
                animalPosList.Add(index);
                // Each slot's local offset is multiplied by 10 before it is applied to the sprite.
                animalSpriteArray[7 - animalCount].transform.localPosition = animalPosArray[GameManager.TempWorldIndex - 1].GetChild(index).localPosition * 10f;
                animalCount--;
            }
        }
    }

    public void PlayAd()
    {
        AndroidInterface.PlayAd(() => {

            // Uses the same "map"+index key that GameManager.Start sets to 1 for map1.
            PlayerPrefs.SetInt("map" + GameManager.TempWorldIndex, 1);
            onAdPlayed?.Invoke();
            Close();
        });
    }
}
