/// <summary>
/// Names the UI panels, game object, popup, sounds and game modes as enum members. Only
/// GameMode_Type pins its values, 0 to 2, so reordering its members keeps their numbers.
/// </summary>
public enum UI_Prefab_Type_Enum
{
    UI_Prefab_Type_MainMenuUI,
    UI_Prefab_Type_MainGame1UI,
    UI_Prefab_Type_MainGame2UI,
    UI_Prefab_Type_MainGame3UI,
    UI_Prefab_Type_MainGameResultUI,
    UI_Prefab_Type_AdPopup
}

public enum Game_Prefab_Type_Enum
{
    Game_Prefab_SceneBg
}

public enum Popup_Prefab_Type_Enum
{
    Popup_Prefab_Type_MessageBoxPopup
}

public enum Audio_Type_Enum
{
    Audio_Type_UIBgm,
    Audio_Type_UIClick,
    Audio_Type_UILogo,
    Audio_Type_UITurnCard,
    Audio_Type_UITurnCardWrong,
    Audio_Type_UISelectRight,
    Audio_Type_UISelectWrong
}

public enum GameMode_Type
{
    GameMode_Type_Bang = 0,
    GameMode_Type_Path = 1,
    GameMode_Type_Flip = 2
}
