/*
 * ShowMessageTwoBtn stores both callbacks before showing the box; the listeners, added once when
 * Start runs BtnEvent, call whichever callbacks were stored last.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A message with two buttons; each hides the box, then runs its action.
/// </summary>
public class MessageBoxUI : BasePanelUI {

    public Text messageText;
    public Button buttonOk;
    public Text okText;
    public Button buttonCancel;
    public Text cancelText;

    Action onOk;
    Action onCancel;

    public override void BtnEvent() {
        base.BtnEvent();
        buttonOk.onClick.AddListener(() => {
            // Hiding first means a callback that opens the box again leaves it shown.
            Hide();
            if (null != onOk) {
                onOk();
            }
        });
        buttonCancel.onClick.AddListener(() => {
            Hide();
            if (null != onCancel) {
                onCancel();
            }
        });
    }

    public void ShowMessageTwoBtn(string message, string okText, string cancelText, Action onOk, Action onCancel) {
        messageText.text = message;
        this.okText.text = okText;
        this.cancelText.text = cancelText;
        // A null action is allowed; its button then only hides the box.
        this.onOk = onOk;
        this.onCancel = onCancel;
        Show();
    }
}
