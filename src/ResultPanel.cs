/*
 * End-of-level screen. ShowResult reads the star count from PlayPanel, whose curTime stops
 * changing once GameOver leaves the Game state. On a win it then saves the stars and unlocks the
 * next level, and it picks which buttons to show. The buttons lead back to the level list, into
 * the next level, into a replay, or to a rewarded ad that grants one tip.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class ResultPanel : BasePanelUI {

    public Button buttonNext;
    public Button buttonMain;
    public Button buttonRestart;
    public Button buttonFreeTip;
    public Button buttonQQ;
    public Text resultText;
    public HKeyGameItem hkeyGameItem;
    public GameObject[] starts;

    public override void Init()
    {
        base.Init();
        rootRect.gameObject.SetActive(false);
    }

    public void ShowResult(bool result) {
        if(result) {
            int star = Singleton<GameCtrl>.Instance.playPanel.GetStar();
            SetStar(star);
            // SetLevelStar keeps the best score and SetMaxLevel only raises the unlock, so
            // replaying an old level cannot lower progress.
            Singleton<GameCtrl>.Instance.SetLevelStar(Singleton<GameCtrl>.Instance.CurLevelId,star);
            Singleton<GameCtrl>.Instance.SetMaxLevel(Singleton<GameCtrl>.Instance.CurLevelId + 1);
            // Next appears only when a level with the following id exists, so after level 31 it
            // stays hidden.
            if(Singleton<GameCtrl>.Instance.GetLevelData(Singleton<GameCtrl>.Instance.CurLevelId + 1) != null) {
                buttonNext.gameObject.SetActive(true);
            }else {
                buttonNext.gameObject.SetActive(false);
            }
            buttonRestart.gameObject.SetActive(false);
            resultText.text = Singleton<Localization>.Instance.GetString("success");
        }else {
            buttonNext.gameObject.SetActive(false);
            buttonRestart.gameObject.SetActive(true);
            SetStar(0);
            resultText.text = Singleton<Localization>.Instance.GetString("failure");
        }

        // The free-tip button shows only if an ad is ready at the moment the panel opens.
        if (Singleton<UnityAdsSDK>.Instance.AdsIsReady()) {
            buttonFreeTip.gameObject.SetActive(true);
        }else {
            buttonFreeTip.gameObject.SetActive(false);
        }

        base.Show();
    }

    public override void BtnEvent()
    {
        base.BtnEvent();
        buttonMain.onClick.AddListener(() => {
            // The current level is released before switching, so it does not stay in the scene
            // behind the level list.
            Singleton<GameCtrl>.Instance.ReleaseCurLevel();
            Singleton<GameCtrl>.Instance.ShowLevelPanel();
        });
        buttonNext.onClick.AddListener(() => {
            Singleton<GameCtrl>.Instance.LoadLevel(Singleton<GameCtrl>.Instance.CurLevelId + 1,() => {
                Singleton<GameCtrl>.Instance.ShowPlayPanel();
            });
        });
        buttonRestart.onClick.AddListener(() => {
            Singleton<GameCtrl>.Instance.ResetCurLevel();
            Hide();
        });
        buttonFreeTip.onClick.AddListener(() => {
            Singleton<UnityAdsSDK>.Instance.ShowUnityAds((ShowResult obj) => {
                // Only a finished ad grants a tip; a skipped or failed play shows a message
                // instead.
                if (obj == UnityEngine.Advertisements.ShowResult.Finished) {
                    Singleton<GameCtrl>.Instance.AddTipCount(1);
                    Singleton<UIManager>.Instance.GetPanel<MessageTipUI>(UConst.MessageTipUI_PrefabName).ShowTip("Tip + 1",2);
                }else {
                    Singleton<UIManager>.Instance.GetPanel<MessageTipUI>(UConst.MessageTipUI_PrefabName).ShowTip("Ads was skipped or play fail",2);
                }
            });
        });
        if (Singleton<Main>.Instance.channelType == EChannelType.GooglePlay) {
            buttonQQ.gameObject.SetActive(false);
        } else {
            buttonQQ.gameObject.SetActive(true);
        }
        buttonQQ.onClick.AddListener(() => {
            Util.JoinQQ();
        });
    }


    void SetStar(int starCount) {
        int count = starts.Length;
        // A starCount of 0 hides every star, and any count at or above the array length lights
        // them all.
        for(int i = 0; i < count; i++) {
            if(i < starCount) {
                starts[i].SetActive(true);
            }else {
                starts[i].SetActive(false);
            }
        }
    }

    void ShowGameItem() {
        // Random.value lies between 0 and 1, so the item is shown about 80% of the time.
        if (Random.value > 0.2f) {
            hkeyGameItem.gameObject.SetActive(true);
            hkeyGameItem.Init(Singleton<Main>.Instance.GetRandomHKeyGameData());
        }else {
            hkeyGameItem.gameObject.SetActive(false);
        }
    }
}
