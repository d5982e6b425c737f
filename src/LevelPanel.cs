/*
 * Level selection panel that fills gridTsf with one LevelItem per entry in GameCtrl.LevelDatas
 * each time it is shown. Items come from a prefab loaded in Init and are kept across shows, so
 * only missing ones are instantiated.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class LevelPanel : BasePanelUI {

    public Button buttonMain;
    public Button buttonMore;
    public Transform gridTsf;

    public Vector3 uibgPos = new Vector3(5.09f, -2.16f, 0);
    GameObject levelItemPrefab;

    List<LevelItem> levelItems = new List<LevelItem>();

    public override void Init() {
        base.Init();
        rootRect.gameObject.SetActive(false);
        if(null == levelItemPrefab) {
            levelItemPrefab = Resources.Load("UI/LevelItem") as GameObject;
        }
    }

    public override void BtnEvent()
    {
        base.BtnEvent();
        buttonMain.onClick.AddListener(() => {
            Debug.LogError("LevelPanel buttonMain press");
            Singleton<GameCtrl>.Instance.ShowStartPanel();
        });
        buttonMore.onClick.AddListener(() => {
            Debug.LogError("LevelPanel buttonMore press");
            Util.MoreGame();
        });
    }

    public override void Show()
    {
        // The backdrop is placed at uibgPos and the items are refreshed before the panel appears,
        // so lock states reflect the latest win.
        Singleton<GameCtrl>.Instance.ShowUIBG(true, EUIAnimationState.Down, uibgPos);
        UpdateLevelItems();
        base.Show();
    }

    void UpdateLevelItems() {
        int count = Singleton<GameCtrl>.Instance.LevelDatas.Count;
        int itemCount = levelItems.Count;
        for (int i = 0; i < count; i++)
        {
            // With 31 levels and 31 existing items nothing is created, but each item is still
            // re-initialised.
            if (i >= itemCount)
            {
                levelItems.Add(CreateLevelItem());
            }
            levelItems[i].Init(Singleton<GameCtrl>.Instance.LevelDatas[i].id);
        }
    }

    LevelItem CreateLevelItem() {
        GameObject gameObj = GameObject.Instantiate(levelItemPrefab);
        // Assigning parent this way keeps the world position, and the scale is then reset to one.
        gameObj.transform.parent = gridTsf;
        gameObj.transform.localScale = Vector3.one;
        gameObj.SetActive(true);
        return gameObj.GetComponent<LevelItem>();
    }
}
