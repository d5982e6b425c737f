/*
 * Holds the game's global state and saved progress, and drives level loading and panel switching.
 * Awake registers the instance, then Start loads the LevelDataTime asset and runs Init, which
 * builds the level and shop tables in code and reads the highest unlocked level and the tip count
 * from PlayerPrefs. LoadLevel swaps in a level prefab and places curUnit at its start point.
 * GameOver ends play and records a winning time, then shows ResultPanel after resultAnimationTime;
 * ResultPanel writes stars and unlocks the next level through this class. Tip changes are saved
 * and broadcast as Event_Update_Tip_Count so PlayPanel can redraw its counter.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class GameCtrl : Singleton<GameCtrl> {

    /// <summary>
    /// Menu or Game. PlayPanel's timer advances only while this is Game, so any switch to Menu
    /// stops the countdown at its current value.
    /// </summary>
    public EGameState gameState;

    public GameLevel curGameLevel;

    /// <summary>
    /// PlayerPrefs keys. KEY_LEVEL_STAR is a format pattern, so level 3 stores its best star count
    /// under LEVEL_STAR_3.
    /// </summary>
    const string KEY_CUR_GAME_LEVEL = "CurGameLevel";
    const string KEY_LEVEL_STAR = "LEVEL_STAR_{0}";
    const string KEY_TIP_COUNT = "GAME_TIP_COUNT";

    /// <summary>
    /// Highest unlocked level id. It is read from PlayerPrefs with 1 as the default, so a fresh
    /// install opens only level 1, and LevelItem compares against it to lock its button.
    /// </summary>
    int curMaxLevelId;

    /// <summary>
    /// Tip count used when no saved value exists yet.
    /// </summary>
    const int DEFAULT_TIP_COUNT = 2;

    List<LevelData> levelDatas = new List<LevelData>();

    List<ShopData> shopDatas = new List<ShopData>();

    public List<LevelData> LevelDatas {
        get {
            return this.levelDatas;
        }
    }

    public List<ShopData> ShopDatas {
        get {
            return this.shopDatas;
        }
    }

    public int CurMaxLevelId {
        get {
            return this.curMaxLevelId;
        }
    }

    /// <summary>
    /// Scene references that are set from outside and hidden in the Inspector; LoadLevel and the
    /// Show methods use them without null checks, so they must be assigned before those calls.
    /// </summary>
    [HideInInspector]
    public GameObject uiBG;

    [HideInInspector]
    public UIAnimation uiAnimation;

    [HideInInspector]
    public Transform maTong;

    int curLevelId;
    public int CurLevelId {
        get {
            return curLevelId;
        }
    }

    int tipCount;
    public int TipCount {
        get {
            return tipCount;
        }
    }

    bool gameResult;
    public bool GameResult {
        get {
            return gameResult;
        }
    }

    [HideInInspector]
    public UnitMovement curUnit;

    [HideInInspector]
    public UnitAnimation curUnitAnimation;

    [HideInInspector]
    public StartPanel startPanel;

    [HideInInspector]
    public LevelPanel levelPanel;

    [HideInInspector]
    public PlayPanel playPanel;

    [HideInInspector]
    public ResultPanel resultPanel;

    [HideInInspector]
    public ShopPanel shopPanel;

    [HideInInspector]
    public InfoPanel infoPanel;

    [HideInInspector]
    public TipPanel tipPanel;

    /// <summary>
    /// Loaded from Resources in Start; GameOver adds each winning time to it.
    /// </summary>
    LevelDataTime levelDataTime;

    /// <summary>
    /// Delay in seconds between GameOver and ShowResultPanel.
    /// </summary>
    float resultAnimationTime = 1.0f;

    /// <summary>
    /// Init reads level tips through the Localization singleton, so that singleton must be usable
    /// by the time this runs.
    /// </summary>
    private void Start() {
        levelDataTime= Resources.Load<LevelDataTime>("New Level Data Time");
        gameState = EGameState.Menu;
        Init();
    }

    /// <summary>
    /// Setting Instance in Awake means other scripts' Start methods can already reach
    /// GameCtrl.Instance.
    /// </summary>
    private void Awake() {
        Instance = this;
    }

    /// <summary>
    /// Starts looping music at volume 0.2, then builds the data. Both tables are cleared before
    /// they are filled, so calling this again does not duplicate entries.
    /// </summary>
    private void Init() {
        Singleton<SoundManager>.Instance.PlayMusic("bgm1",true,0.2f);
        InitLevelDatas();
        InitShopDatas();
        InitMaxLevel();
        InitTipCount();
    }

    /// <summary>
    /// 初始化商店数据
    /// </summary>
    void InitShopDatas() {
        this.shopDatas.Clear();
        // The single shop entry: id 1, price 0, count 1, and an empty product id.
        this.shopDatas.Add(GetShopData(1,0,1,string.Empty));
    }

    ShopData GetShopData(int id,int price,int count,string productID) {
        ShopData shopData = new ShopData();
        shopData.id = id;
        shopData.price = price;
        shopData.count = count;
        shopData.productID = productID;
        return shopData;
    }

    /// <summary>
    /// 初始化游戏数据
    /// </summary>
    void InitLevelDatas() {
        // Ids must match the prefabs at Level/Level_<id>, because LoadLevel builds the path from
        // the id. LevelPanel makes one button per entry in this order. The second argument is the
        // countdown limit in seconds that PlayPanel uses as totalTime. Tip text is fetched once
        // here with the keys level1 to level31.
        this.levelDatas.Clear();
        this.levelDatas.Add(GetLevelData(1,10,Singleton<Localization>.Instance.GetString("level1")));
        this.levelDatas.Add(GetLevelData(2,10,Singleton<Localization>.Instance.GetString("level2")));
        this.levelDatas.Add(GetLevelData(3,10,Singleton<Localization>.Instance.GetString("level3")));
        this.levelDatas.Add(GetLevelData(4,11,Singleton<Localization>.Instance.GetString("level4")));
        this.levelDatas.Add(GetLevelData(5,11,Singleton<Localization>.Instance.GetString("level5")));
        this.levelDatas.Add(GetLevelData(6,15,Singleton<Localization>.Instance.GetString("level6")));
        this.levelDatas.Add(GetLevelData(7,15,Singleton<Localization>.Instance.GetString("level7")));
        this.levelDatas.Add(GetLevelData(8,15,Singleton<Localization>.Instance.GetString("level8")));
        this.levelDatas.Add(GetLevelData(9,15,Singleton<Localization>.Instance.GetString("level9")));
        this.levelDatas.Add(GetLevelData(10,18,Singleton<Localization>.Instance.GetString("level10")));
        this.levelDatas.Add(GetLevelData(11,21,Singleton<Localization>.Instance.GetString("level11")));
        this.levelDatas.Add(GetLevelData(12,22,Singleton<Localization>.Instance.GetString("level12")));
        this.levelDatas.Add(GetLevelData(13,18,Singleton<Localization>.Instance.GetString("level13")));
        this.levelDatas.Add(GetLevelData(14,23,Singleton<Localization>.Instance.GetString("level14")));
        this.levelDatas.Add(GetLevelData(15,13,Singleton<Localization>.Instance.GetString("level15")));
        this.levelDatas.Add(GetLevelData(16,23,Singleton<Localization>.Instance.GetString("level16")));
        this.levelDatas.Add(GetLevelData(17,18,Singleton<Localization>.Instance.GetString("level17")));
        this.levelDatas.Add(GetLevelData(18,13,Singleton<Localization>.Instance.GetString("level18")));
        this.levelDatas.Add(GetLevelData(19,13,Singleton<Localization>.Instance.GetString("level19")));
        this.levelDatas.Add(GetLevelData(20,18,Singleton<Localization>.Instance.GetString("level20")));
        this.levelDatas.Add(GetLevelData(21,25,Singleton<Localization>.Instance.GetString("level21")));
        this.levelDatas.Add(GetLevelData(22,25,Singleton<Localization>.Instance.GetString("level22")));
        this.levelDatas.Add(GetLevelData(23,33,Singleton<Localization>.Instance.GetString("level23")));
        this.levelDatas.Add(GetLevelData(24,28,Singleton<Localization>.Instance.GetString("level24")));
        this.levelDatas.Add(GetLevelData(25,15,Singleton<Localization>.Instance.GetString("level25")));
        this.levelDatas.Add(GetLevelData(26,16,Singleton<Localization>.Instance.GetString("level26")));
        this.levelDatas.Add(GetLevelData(27,18,Singleton<Localization>.Instance.GetString("level27")));
        this.levelDatas.Add(GetLevelData(28,50,Singleton<Localization>.Instance.GetString("level28")));
        this.levelDatas.Add(GetLevelData(29,18,Singleton<Localization>.Instance.GetString("level29")));
        this.levelDatas.Add(GetLevelData(30,100,Singleton<Localization>.Instance.GetString("level30")));
        this.levelDatas.Add(GetLevelData(31,60,Singleton<Localization>.Instance.GetString("level31")));
    }

    /// <summary>
    /// Builds one table entry. The overload with a single id parameter is the public lookup.
    /// </summary>
    LevelData GetLevelData(int id,float time,string tip) {
        LevelData data = new LevelData();
        data.id = id;
        data.time = time;
        data.tip = tip;
        return data;
    }

    /// <summary>
    /// Linear search by id that returns null when the id is not in the table. ResultPanel relies on
    /// that null to hide Next after level 31.
    /// </summary>
    public LevelData GetLevelData(int id) {
        for(int i = 0; i < levelDatas.Count; i++)
        {
            if (levelDatas[i].id == id)
            {
                return levelDatas[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Gets the level star.
    /// </summary>
    /// <returns>The level star.</returns>
    /// <param name="levelId">Level identifier.</param>
    public int GetLevelStar(int levelId) {
        // A missing key gives 0 stars, which LevelItem and ResultPanel show as no stars lit.
        return PlayerPrefs.GetInt(string.Format(KEY_LEVEL_STAR,levelId),0);
    }

    /// <summary>
    /// Sets the level star.
    /// </summary>
    /// <param name="levelId">Level identifier.</param>
    /// <param name="star">Star.</param>
    public void SetLevelStar(int levelId,int star) {
        // Keeps only the best result. With 2 stars saved, a new 1 is ignored and a new 3
        // overwrites it.
        int nowStar = GetLevelStar(levelId);
        if(star > nowStar) {
            PlayerPrefs.SetInt(string.Format(KEY_LEVEL_STAR,levelId),star);
        }
    }

    void InitMaxLevel() {
        curMaxLevelId = PlayerPrefs.GetInt(KEY_CUR_GAME_LEVEL, 1);
    }

    void InitTipCount() {
        tipCount = PlayerPrefs.GetInt(KEY_TIP_COUNT,DEFAULT_TIP_COUNT);
    }

    /// <summary>
    /// Uses the tip.
    /// </summary>
    public void UseTip() {
        // There is no lower bound here; PlayPanel calls this only when TipCount is above 0. Each
        // change is saved at once and broadcast so the counter refreshes.
        tipCount--;
        PlayerPrefs.SetInt(KEY_TIP_COUNT,tipCount);
        Singleton<EventManager>.Instance.PushEvent(UConst.Event_Update_Tip_Count);
    }

    /// <summary>
    /// Adds the tip count.
    /// </summary>
    /// <param name="addCount">Add count.</param>
    public void AddTipCount(int addCount) {
        tipCount += addCount;
        PlayerPrefs.SetInt(KEY_TIP_COUNT,tipCount);
        Singleton<EventManager>.Instance.PushEvent(UConst.Event_Update_Tip_Count);
    }

    /// <summary>
    /// Without force, the unlocked level can only rise. With a max of 4, winning level 4 passes 5
    /// and raises it, while replaying level 2 passes 3 and changes nothing. With force, any value
    /// is written; ResetGame uses this to go back to 1.
    /// </summary>
    public void SetMaxLevel(int levelId,bool force = false) {
        if(force) {
            curMaxLevelId = levelId;
            PlayerPrefs.SetInt(KEY_CUR_GAME_LEVEL, curMaxLevelId);
            return;
        }
        if(levelId > curMaxLevelId) {
            curMaxLevelId = levelId;
            PlayerPrefs.SetInt(KEY_CUR_GAME_LEVEL, curMaxLevelId);
        }
    }

    public delegate void LoadLevelCallBack();

    /// <summary>
    /// Releases any previous level and hides the unit, then builds the new level and reactivates
    /// the unit at the level's start point. The callback runs after curLevelId is set, which
    /// matters because PlayPanel.Show reads CurLevelId to look up the time limit.
    /// </summary>
    public void LoadLevel(int levelId, LoadLevelCallBack callBack) {
        gameResult = false;
        ReleaseCurLevel();
        // The path comes from the id, so level 7 loads Level/Level_7.
        GameObject obj = Resources.Load("Level/Level_" + levelId) as GameObject;
        // Setting the prefab's position before Instantiate makes the clone start at the world
        // origin.
        obj.transform.localPosition = Vector3.zero;
        curGameLevel = GameObject.Instantiate(obj).GetComponent<GameLevel>();
        curGameLevel.gameObject.SetActive(true);
        curUnit.gameObject.SetActive(true);
        curUnit.transform.localScale = Vector3.one;
        curUnit.transform.position = curGameLevel.GetStartPos();
        // Puts the animation child back at a local offset of 0.8 on y on every load.
        curUnitAnimation.transform.localPosition = new Vector3(0,0.8f,0);
        curUnit.CanControl = true;
        this.curLevelId = levelId;
        // The callback is optional: LevelItem and the Next button pass one that opens the play
        // panel, while ResetCurLevel passes null.
        if(null != callBack) {
            callBack.Invoke();
        }

        // On the GooglePlay channel, an interstitial is requested each time a level loads.
        if(Singleton<Main>.Instance.channelType == EChannelType.GooglePlay) {
            AdmobSDK.Instance.LoadInterstitial();
        }
    }

    /// <summary>
    /// Reloads the same level id. Showing playPanel before LoadLevel still works because curLevelId
    /// has not changed. The state is set to Game afterwards, synchronously, so it is Game before
    /// the new timer's first tick.
    /// </summary>
    public void ResetCurLevel() {
        Singleton<GameCtrl>.Instance.playPanel.Show();
        LoadLevel(this.curLevelId, null);
        gameState = EGameState.Game;
    }

    /// <summary>
    /// The unit is hidden even when no level is loaded. The level gets its own Release call before
    /// it is destroyed, and the field is then nulled so a second call only hides the unit.
    /// </summary>
    public void ReleaseCurLevel() {
        curUnit.gameObject.SetActive(false);
        if (null != curGameLevel) {
            curGameLevel.Release();
            GameObject.Destroy(curGameLevel.gameObject);
            curGameLevel = null;
        }
    }

    public void ShowStartPanel() {
        startPanel.Show();
        levelPanel.Hide();
        resultPanel.Hide();
        playPanel.Hide();
        gameState = EGameState.Menu;
    }

    /// <summary>
    /// Called by name from GameOver after resultAnimationTime has passed.
    /// </summary>
    public void ShowResultPanel() {
        resultPanel.ShowResult(gameResult);
        levelPanel.Hide();
        gameState = EGameState.Menu;
        // The interstitial step runs only on even level ids above 5: levels 6 and 8 qualify, while
        // 5 and 7 do not.
        if (this.curLevelId > 5 && this.curLevelId % 2 == 0)
        {
            if (Singleton<Main>.Instance.channelType == EChannelType.GooglePlay)
            {
                AdmobSDK.Instance.LoadInterstitial();
            }
            else
            {
                GadSDK.Instance.ShowInterstitialAD();
            }
        }
    }

    public void ShowLevelPanel() {
        startPanel.Hide();
        levelPanel.Show();
        resultPanel.Hide();
        playPanel.Hide();
        gameState = EGameState.Menu;
    }

    public void ShowPlayPanel() {
        startPanel.Hide();
        levelPanel.Hide();
        resultPanel.Hide();
        playPanel.Show();
        gameState = EGameState.Game;
    }

    public void ShowShopPanel() {
        shopPanel.Show();
    }

    public void ShowInfoPanel() {
        infoPanel.Show();
    }

    public void ShowTipPanel(string tip) {
        tipPanel.Show(tip);
    }

    /// <summary>
    /// Toggles the shared menu backdrop, sets its animation state and moves maTong. LevelPanel
    /// passes its uibgPos, and PlayPanel hides the backdrop.
    /// </summary>
    public void ShowUIBG(bool show,EUIAnimationState state,Vector3 maTongPos) {
        uiBG.gameObject.SetActive(show);
        uiAnimation.animationState = state;
        maTong.transform.position = maTongPos;
    }

    /// <summary>
    /// Wipes progress by unlocking only level 1 and zeroing the stars of every level in the table;
    /// the tip count is left as it is.
    /// </summary>
    public void ResetGame() {
        SetMaxLevel(1,true);
        for(int i = 0; i < levelDatas.Count; i++)
        {
            PlayerPrefs.SetInt(string.Format(KEY_LEVEL_STAR,levelDatas[i].id),0);
        }
    }

    /// <summary>
    /// On a win the elapsed time is recorded before the result panel reads it. Leaving the Game
    /// state stops the timer, so the time cannot run out before the panel appears after
    /// resultAnimationTime through Invoke.
    /// </summary>
    public void GameOver(bool result) {
        gameResult = result;
        gameState = EGameState.Menu;
        if (gameResult) {
            levelDataTime.AddScore(curLevelId, playPanel.CurTime);
            curUnit.Success();
        } else {
            curUnit.Failed();
        }
        // Invoke finds the method by its name string, so renaming ShowResultPanel would stop the
        // result screen without any compile error.
        Invoke("ShowResultPanel",resultAnimationTime);
    }
   
}
