/*
 * Awake registers this Main and fills GameCtrl's references with the first active object of each
 * component type, so those objects must be in the scene before Main wakes.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The scene's entry component: the store channel, the promoted games, and GameCtrl's references to
/// the scene's panels, unit and UI background.
/// </summary>
public class Main : Singleton<Main> {

    public EChannelType channelType;

    public List<HKeyGameData> hkeyGameDatas = new List<HKeyGameData>();

    private void Awake() {
        // Without this, the first read of Main.Instance would create a second Main.
        Instance = this;
        GameCtrl gameCtrl = Singleton<GameCtrl>.Instance;
        gameCtrl.startPanel = FindObjectOfType<StartPanel>();
        gameCtrl.levelPanel = FindObjectOfType<LevelPanel>();
        gameCtrl.playPanel = FindObjectOfType<PlayPanel>();
        gameCtrl.resultPanel = FindObjectOfType<ResultPanel>();
        gameCtrl.shopPanel = FindObjectOfType<ShopPanel>();
        gameCtrl.infoPanel = FindObjectOfType<InfoPanel>();
        gameCtrl.tipPanel = FindObjectOfType<TipPanel>();
        gameCtrl.curUnit = FindObjectOfType<UnitMovement>();
        gameCtrl.curUnitAnimation = FindObjectOfType<UnitAnimation>();
        gameCtrl.uiAnimation = FindObjectOfType<UIAnimation>();
        gameCtrl.uiBG = gameCtrl.uiAnimation.gameObject;
        gameCtrl.maTong = gameCtrl.uiBG.transform.Find("MaTong");
    }

    public HKeyGameData GetRandomHKeyGameData() {
        // Random.value can be 1, so with four games 4 % 4 wraps to index 0, while 0.6 gives 2.4
        // and index 2. An empty list throws DivideByZeroException.
        return hkeyGameDatas[(int)(Random.value * hkeyGameDatas.Count) % hkeyGameDatas.Count];
    }
}
