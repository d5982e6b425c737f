/*
 * Info panel with a save-reset button that asks for confirmation, and buttonQQ, which is hidden on
 * the GooglePlay channel.
 */
using UnityEngine;

public class InfoPanel : BasePanelUI {

    public UnityEngine.UI.Button buttonReset;
    public UnityEngine.UI.Button buttonQQ;

    public UnityEngine.UI.Text ideaText;

    public override void Init()
    {
        base.Init();
    }

    public override void BtnEvent()
    {
        base.BtnEvent();
        buttonReset.onClick.AddListener(() => {
            OnResetBtnClick();
        });

        if(Singleton<Main>.Instance.channelType == EChannelType.GooglePlay) {
            buttonQQ.gameObject.SetActive(false);
        }else {
            buttonQQ.gameObject.SetActive(true);
        }
        
        buttonQQ.onClick.AddListener(() => {
            Util.JoinQQ();
        });
    }

    void OnResetBtnClick() {
        // Only the confirm action resets progress; the cancel action is null, so choosing it
        // changes nothing.
        Singleton<UIManager>.Instance.GetMessageBoxUI().ShowMessageTwoBtn("是否删除游戏存档", "删除", "取消",
            () => { Singleton<GameCtrl>.Instance.ResetGame(); }
        , null);
    }

}
