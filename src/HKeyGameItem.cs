using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows a promoted game on the result panel.
/// </summary>
public class HKeyGameItem : MonoBehaviour {

    public Text nameText;

    public void Init(HKeyGameData data) {
        nameText.text = data.name;
    }
}
