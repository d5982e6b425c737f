/*
 * GetPanel instantiates Resources/prefabName on its first request and caches the panel under that
 * name, so later calls return the same object.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Panels made from prefabs on first use and kept.
/// </summary>
public class UIManager : Singleton<UIManager> {

    Dictionary<string, BasePanelUI> panels = new Dictionary<string, BasePanelUI>();

    public T GetPanel<T>(string prefabName) where T : BasePanelUI {
        BasePanelUI panel;
        if (!panels.TryGetValue(prefabName, out panel)) {
            panel = GameObject.Instantiate(Resources.Load(prefabName) as GameObject).GetComponent<T>();
            panels[prefabName] = panel;
        }
        // The cast throws if one prefab name is requested with two different panel types.
        return (T)panel;
    }

    public MessageBoxUI GetMessageBoxUI() {
        return GetPanel<MessageBoxUI>(UConst.MessageBoxUI_PrefabName);
    }
}
