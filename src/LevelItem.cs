/*
 * One button in the level grid. Init compares its id with GameCtrl.CurMaxLevelId and shows either
 * an open state with the best star count or a locked state with no text.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelItem : MonoBehaviour {

    public int levelId;
    public Button button;
    public Transform starRoot;
    public Text levelText;
    public GameObject[] stars;
    public GameObject lockObj;

    int star;
    bool isOpen;

	// Use this for initialization
	void Start () {
        BtnEvent();
	}

    private void BtnEvent() {
        button.onClick.AddListener(() => {
            // Locked items ignore clicks. Open items load the level and show the play panel once
            // it is built.
            if (!isOpen) return;
            Singleton<GameCtrl>.Instance.LoadLevel(levelId, () => {
                Singleton<GameCtrl>.Instance.ShowPlayPanel();
            });
        });
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    public void Init(int id) {
        this.levelId = id;
        if(levelId <= Singleton<GameCtrl>.Instance.CurMaxLevelId) {
            star = Singleton<GameCtrl>.Instance.GetLevelStar(levelId);
            levelText.text = levelId.ToString();
            starRoot.gameObject.SetActive(true);
            lockObj.SetActive(false);
            isOpen = true;
            // Expects stars to hold at least three objects; a level with 2 stars lights indices 0
            // and 1.
            for(int i = 0; i < 3; i++) {
                if(i < star) {
                    stars[i].SetActive(true);
                }else {
                    stars[i].SetActive(false);
                }
            }
        }else {
            starRoot.gameObject.SetActive(false);
            lockObj.SetActive(true);
            levelText.text = string.Empty;
            isOpen = false;
        }
    }
}
