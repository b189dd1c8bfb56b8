/*
 * Shows one message popup under the UI root, with title and content text and optional OK and close
 * callbacks. Opening a popup closes any open one, and the static instance points at the newest.
 * The one-callback overload hides the cancel button and turns off focus switching; the
 * two-callback overload turns it on. The button handlers run the stored callback and then close
 * the popup.
 */
using UnityEngine;
using System;

public class MessageBoxPopup : UIManagerBase
{
    public static MessageBoxPopup instance;

    private int btnIndex = 0;
    public Transform[] btn;

    private System.Action OnOkBtn;
    private System.Action OnCloseBtn;

    /// <summary>
    /// Both public overloads call this first, so instance is already the new popup when they store
    /// callbacks on it.
    /// </summary>
    private static void ShowUp(string msg, string title)
    {
        if (instance)
        {
            instance.Close();
        }
        instance = NGUITools.AddChild(GameManager.UIRoot, Resources.Load<GameObject>(PathTools.GetPathByPopupType(Popup_Prefab_Type_Enum.Popup_Prefab_Type_MessageBoxPopup))).GetComponent<MessageBoxPopup>();

        instance["title"].Set(title);
        instance["content"].Set(msg);
    }

    public static void ShowUp(string msg, string title, System.Action OnOk)
    {
        ShowUp(msg, title);
        instance.OnOkBtn = OnOk;
        instance["cancel"].target.gameObject.SetActive(false);
        instance["grid"].Set(true);
        // canChangeFocus is static, so it reflects whichever overload opened the most recent
        // popup.
        canChangeFocus = false;
    }

    static bool canChangeFocus;
    public static void ShowUp(string msg, string title, System.Action OnOk, System.Action OnClose)
    {
        ShowUp(msg, title);
        instance.OnOkBtn = OnOk;
        instance.OnCloseBtn = OnClose;
        canChangeFocus = true;
    }

    /// <summary>
    /// Close runs whether or not a callback is stored; the click sound plays only when one exists.
    /// </summary>
    public void OkButton()
    {
        //按下按钮
        if (OnOkBtn != null)
        {
            GameManager.Instance.GetAudioManager().PlayAudio(Audio_Type_Enum.Audio_Type_UIClick);
            OnOkBtn();
        }
        Close();
    }

    public void CloseButton()
    {
        //按下按钮
        if (OnCloseBtn != null)
        {
            GameManager.Instance.GetAudioManager().PlayAudio(Audio_Type_Enum.Audio_Type_UIClick);
            OnCloseBtn();
        }
        Close();
    }

    protected KeyCode DPAD_CENTER = (KeyCode)10;

    protected override void Init()
    {
        base.Init();
    }

    public override void Close()
    {
        base.Close();
    }

    void Update()
    {
    }

    void Enter()
    {
        // btnIndex 0 means OK; any other value means close.
        if (btnIndex == 0)
        {
            OkButton();
        }
        else
        {
            CloseButton();
        }
    }

    void ChangeButtonFocus()
    {
        if (!canChangeFocus)
            return;

        // The unfocused button shrinks to 0.8 scale and the newly focused one returns to full
        // scale. btnIndex only flips between 0 and 1, so btn needs at least two entries.
        btn[btnIndex].localScale = Vector3.one * 0.8f;

        btnIndex = (btnIndex == 0) ? 1 : 0;

        btn[btnIndex].localScale = Vector3.one;
    }
}
