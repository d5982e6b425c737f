using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows a level's hint until it is closed.
/// </summary>
public class TipPanel : BasePanelUI {

    public Text tipText;
    public Button buttonClose;

    public override void BtnEvent() {
        base.BtnEvent();
        buttonClose.onClick.AddListener(Hide);
    }

    public void Show(string tip) {
        tipText.text = tip;
        Show();
    }
}
