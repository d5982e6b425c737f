/*
 * Both buttons only call GameCtrl and are wired once when Start runs BtnEvent; each Show first
 * asks GameCtrl to show the UI background in the Down state at uibgPos, then activates rootRect.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Title screen: start opens the level grid, info the settings panel.
/// </summary>
public class StartPanel : BasePanelUI {

    public Button buttonStart;
    public Button buttonInfo;

    public Vector3 uibgPos = Vector3.zero;

    public override void BtnEvent() {
        base.BtnEvent();
        buttonStart.onClick.AddListener(() => {
            Singleton<GameCtrl>.Instance.ShowLevelPanel();
        });
        buttonInfo.onClick.AddListener(() => {
            Singleton<GameCtrl>.Instance.ShowInfoPanel();
        });
    }

    public override void Show() {
        Singleton<GameCtrl>.Instance.ShowUIBG(true, EUIAnimationState.Down, uibgPos);
        base.Show();
    }
}
