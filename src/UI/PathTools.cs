/*
 * Turns prefab enum values into Resources paths under three folder prefixes. Each lookup builds
 * the path from a prefix and a fixed name. Values without a case return an empty string and log
 * only in the editor.
 */
using UnityEngine;
using UnityEngine.UI;

public class PathTools
{
    public static string MainMenuUIPrefabPath = "UIPrefabs/Menu/";

    public static string GamePrefabPath = "GamePrefabs/";

    public static string PopupUIPrefabPath = "UIPrefabs/Popup/";

    public static string GetPathByUIType(UI_Prefab_Type_Enum uiType)
    {
        string path = "";

        switch (uiType)
        {
            // Every UI panel here, including AdPopup, resolves under MainMenuUIPrefabPath;
            // PopupUIPrefabPath is used only for MessageBoxPopup.
            case UI_Prefab_Type_Enum.UI_Prefab_Type_MainMenuUI:
                path = MainMenuUIPrefabPath + "MainMenuUIPanel";
                break;
            case UI_Prefab_Type_Enum.UI_Prefab_Type_MainGame1UI:
                path = MainMenuUIPrefabPath + "MainGame1UIPanel";
                break;
            case UI_Prefab_Type_Enum.UI_Prefab_Type_MainGame2UI:
                path = MainMenuUIPrefabPath + "MainGame2UIPanel";
                break;
            case UI_Prefab_Type_Enum.UI_Prefab_Type_MainGame3UI:
                path = MainMenuUIPrefabPath + "MainGame3UIPanel";
                break;
            case UI_Prefab_Type_Enum.UI_Prefab_Type_MainGameResultUI:
                path = MainMenuUIPrefabPath + "MainGameResultUIPanel";
                break;
            case UI_Prefab_Type_Enum.UI_Prefab_Type_AdPopup:
                path = MainMenuUIPrefabPath + "AdPopup";
                break;
            default:
                // The default case logs only in the editor, because MyDebug.Log compiles to
                // nothing elsewhere; callers get the empty path.
                MyDebug.Log(uiType.ToString() + " Path is Null!");
                break;
        }

        return path;
    }

    public static string GetPathByGamePrefabType(Game_Prefab_Type_Enum gamePrefabType)
    {
        string path = "";

        if (gamePrefabType == Game_Prefab_Type_Enum.Game_Prefab_SceneBg)
        {
            // Random.Range with int bounds excludes the upper one, so the result is bg1 to bg5,
            // picked again on every call.
            path = GamePrefabPath + "SceneBg/bg" + Random.Range(1, 6);
        }
        else
        {
            MyDebug.Log(gamePrefabType.ToString() + " Path is Null!");
        }
        return path;
    }

    public static string GetPathByPopupType(Popup_Prefab_Type_Enum popupType)
    {
        string path = "";

        if (popupType == Popup_Prefab_Type_Enum.Popup_Prefab_Type_MessageBoxPopup)
        {
            path = PopupUIPrefabPath + "MessageBoxPopup";
        }
        else
        {
            // Only MessageBoxPopup has a path; every other popup value returns an empty string.
            MyDebug.Log(popupType.ToString() + " Path is Null!");
        }
        return path;
    }
}
