using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A short message that hides itself after some seconds.
/// </summary>
public class MessageTipUI : BasePanelUI {

    public Text tipText;

    public void ShowTip(string tip, float time) {
        tipText.text = tip;
        Show();
        CancelInvoke();
        Invoke("Hide", time);
    }
}
