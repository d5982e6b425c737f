/*
 * In-game display that runs the level countdown, the tip button and the sound toggle. Show reads
 * the current level's time limit from GameCtrl and starts UpdateTimeBar on a repeating Invoke.
 * Each tick adds a fixed step to curTime until time runs out, which calls GameOver(false), or
 * until gameState leaves Game. GetStar turns the share of the limit used into 1 to 3 stars for
 * ResultPanel. The tip counter refreshes through the Event_Update_Tip_Count event.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayPanel : BasePanelUI {

    public Sprite spriteAudioOpen;
    public Sprite spriteAudioClose;

    public Button buttonMain;
    public Button buttonReplay;
    public Button buttonAudio;
    public Image buttonAudioImage;
    public Button buttonTip;
    public Text tipCountText;
    public Text levelText;
    public Image timeBar;

    /// <summary>
    /// Used both as the Invoke period and as the amount added per tick, so curTime counts play time
    /// in seconds in 0.05 steps, with paused ticks excluded.
    /// </summary>
    float updateRate = 0.05f;
    float totalTime;
    float curTime;
    public float CurTime {
        get {
            return curTime;
        }
        set {
            curTime = value;
        }
    }

    LevelData levelData;

    public override void Init()
    {
        base.Init();
        rootRect.gameObject.SetActive(false);
        // Registered here and removed in OnRelease, so the counter follows UseTip and AddTipCount
        // while the panel exists.
        Singleton<EventManager>.Instance.Register(UConst.Event_Update_Tip_Count, UpdateTipCountEvent);
    }

    public override void BtnEvent()
    {
        base.BtnEvent();
        buttonMain.onClick.AddListener(() => {
            Singleton<GameCtrl>.Instance.ShowStartPanel();
            Singleton<GameCtrl>.Instance.curGameLevel.gameObject.SetActive(false);
            Singleton<GameCtrl>.Instance.curUnit.gameObject.SetActive(false);
        });
        buttonReplay.onClick.AddListener(() => {
            Singleton<GameCtrl>.Instance.ResetCurLevel();
        });
        buttonAudio.onClick.AddListener(() => {
            AudioBtnClick();
        });
        buttonTip.onClick.AddListener(() => {
            TipBtnClick();
        });
        UpdateSoundBtnImage();
    }

    private void UpdateSoundBtnImage() {
        if (Singleton<SoundManager>.Instance.SoundOpen) {
            buttonAudioImage.sprite = spriteAudioOpen;
        } else {
            buttonAudioImage.sprite = spriteAudioClose;
        }
    }

    public override void Show()
    {
        // Cancels any timer left from a previous run, so replays do not stack two countdowns.
        CancelInvoke();
        Singleton<GameCtrl>.Instance.ShowUIBG(false, EUIAnimationState.Move, Vector3.zero);
        curTime = 0;
        ResetTimeBar();
        // CurLevelId must already be set to an id in the level table, which LoadLevel does before
        // the play panel is shown.
        levelData = Singleton<GameCtrl>.Instance.GetLevelData(Singleton<GameCtrl>.Instance.CurLevelId);
        totalTime = levelData.time;
        SetLevelText();
        SetTipCountText();
        UpdateSoundBtnImage();
        base.Show();
        // The first tick comes after 0.1 s, then one every 0.05 s.
        InvokeRepeating("UpdateTimeBar",0.1f,updateRate);
    }

    void SetLevelText() {
        levelText.text = "Level " + Singleton<GameCtrl>.Instance.CurLevelId;
    }

    void SetTipCountText() {
        tipCountText.text = Singleton<GameCtrl>.Instance.TipCount.ToString();
    }

    void UpdateTimeBar() {
        if(Singleton<GameCtrl>.Instance.gameState != EGameState.Game) {
            CancelInvoke();
            return;
        }
        // An open shop or tip panel pauses the countdown without cancelling it.
        if(Singleton<GameCtrl>.Instance.shopPanel.IsShow() || Singleton<GameCtrl>.Instance.tipPanel.IsShow()) {
            return;
        }
        curTime += this.updateRate;
        // For example, with a limit of 10 and curTime at 4, the bar shows 0.6 remaining.
        timeBar.fillAmount = 1 - curTime / totalTime;
        if(curTime >= totalTime) {
            Singleton<GameCtrl>.Instance.GameOver(false);
            CancelInvoke();
        }
    }

    void ResetTimeBar() {
        timeBar.fillAmount = 1;
    }

    void AudioBtnClick() {
        if(Singleton<SoundManager>.Instance.SoundOpen) {
            Singleton<SoundManager>.Instance.StopMusic();
            Singleton<SoundManager>.Instance.StopSound();
        }else {
            Singleton<SoundManager>.Instance.ResumeMusic();
            Singleton<SoundManager>.Instance.ResumeSound();
        }
        UpdateSoundBtnImage();
    }

    void TipBtnClick() {
        if(Singleton<GameCtrl>.Instance.TipCount > 0) {
            // Shows the tip first and then spends one; with no tips left, the shop opens instead.
            string tip = Singleton<Localization>.Instance.GetString("level"+ levelData.id);
            Singleton<GameCtrl>.Instance.ShowTipPanel(tip);
            Singleton<GameCtrl>.Instance.UseTip();
        }else {
            Singleton<GameCtrl>.Instance.ShowShopPanel();
        }
    }

    public int GetStar() {
        int star = 3;
        // Uses the share of the limit spent. On a 10 s level, winning at 3.5 s gives 0.35 and 3
        // stars, 6 s gives 2 stars, and 7 s or later gives 1.
        if (curTime / totalTime < 0.4f) {
            star = 3;
        }else if(curTime / totalTime < 0.7f) {
            star = 2;
        }else {
            star = 1;
        }
        return star;
    }

    public override void OnRelease()
    {
        base.OnRelease();
        Singleton<EventManager>.Instance.UnRegister(UConst.Event_Update_Tip_Count, UpdateTipCountEvent);
    }

    void UpdateTipCountEvent(object sender ,Event args) {
        SetTipCountText();
    }
}
