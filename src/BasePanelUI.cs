using UnityEngine;

/// <summary>
/// Base of every panel: rootRect is the panel's content, turned on and off by Show and Hide.
/// </summary>
public class BasePanelUI : MonoBehaviour {

    public RectTransform rootRect;

    void Start() {
        Init();
        BtnEvent();
    }

    void OnDestroy() {
        OnRelease();
    }

    public virtual void Init() {
    }

    public virtual void BtnEvent() {
    }

    public virtual void Show() {
        rootRect.gameObject.SetActive(true);
    }

    public virtual void Hide() {
        rootRect.gameObject.SetActive(false);
    }

    public bool IsShow() {
        return rootRect.gameObject.activeSelf;
    }

    public virtual void OnRelease() {
    }
}
