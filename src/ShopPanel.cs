/*
 * Builds the shop list when Start calls BtnEvent: one button per ShopDatas entry goes under
 * itemRoot, and taking a free item adds its hint count through GameCtrl.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Lists the shop items; an item that costs nothing gives its hints when taken.
/// </summary>
public class ShopPanel : BasePanelUI {

    public Transform itemRoot;
    public Button buttonClose;

    public override void BtnEvent() {
        base.BtnEvent();
        buttonClose.onClick.AddListener(Hide);
        foreach (ShopData data in Singleton<GameCtrl>.Instance.ShopDatas) {
            GameObject item = new GameObject("buttonItem");
            item.transform.parent = itemRoot;
            // Label example: count 3 and price 0 give "Tip x3 free"; count 5 and price 6 give "Tip
            // x5 6".
            item.AddComponent<Text>().text = "Tip x" + data.count + (0 == data.price ? " free" : " " + data.price);
            item.AddComponent<Button>().onClick.AddListener(() => {
                if (0 == data.price) {
                    Singleton<GameCtrl>.Instance.AddTipCount(data.count);
                }
            });
        }
    }
}
