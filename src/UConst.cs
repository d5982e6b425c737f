/*
 * Shared constant strings: an event name, sound names, resource paths, link targets and UI prefab
 * names.
 */
using UnityEngine;

public class UConst {
    /// <summary>
    /// GameCtrl pushes this event and PlayPanel registers for it, so both must use this exact
    /// string.
    /// </summary>
    public const string Event_Update_Tip_Count = "Event_Update_Tip_Count";

    public const string Sound_Button_Click = "";
    public const string Sound_Button_Error = "";

    public const string TipDataImagePath = "UI/Art/AdsImage/";
    public const string HKeyGameIconPath = "UI/Art/ICON/";
    public const string EnterGameNumber = "EnterGameNumber_u";

    public const string APP_ID = "";
    public const string QQ_GROUP_URL = "https://qm.qq.com/";
    public const string MORE_GAME_URL = "https://play.google.com/store/apps";

    public const string AdsPanel_PrefabName = "AdsPanel";
    public const string MessageBoxUI_PrefabName = "MessageBoxUI";
    public const string MessageTipUI_PrefabName = "MessageTipUI";

    public const string Item_HKeyGameItem = "HKeyGameItem";

}
