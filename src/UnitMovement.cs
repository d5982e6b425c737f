using UnityEngine;

/// <summary>
/// Moves the player's unit by the input axes while it may be controlled; reaching the level's
/// target wins the level.
/// </summary>
public class UnitMovement : MonoBehaviour {

    public bool CanControl;

    public float speed = 2f;

    /// <summary>
    /// Distance to the target that counts as reaching it.
    /// </summary>
    public float reachDistance = 0.3f;

    void Update() {
        if (!CanControl) {
            return;
        }
        transform.position += new Vector3(Input.GetAxis("Horizontal"), Input.GetAxis("Vertical"), 0) * speed * Time.deltaTime;
        if ((transform.position - Singleton<GameCtrl>.Instance.curGameLevel.GetTargetPos()).magnitude < reachDistance) {
            Singleton<GameCtrl>.Instance.GameOver(true);
        }
    }

    /// <summary>
    /// The sprite jumps up.
    /// </summary>
    public void Success() {
        CanControl = false;
        Singleton<GameCtrl>.Instance.curUnitAnimation.transform.localPosition = new Vector3(0, 1.6f, 0);
    }

    /// <summary>
    /// The sprite drops down.
    /// </summary>
    public void Failed() {
        CanControl = false;
        Singleton<GameCtrl>.Instance.curUnitAnimation.transform.localPosition = Vector3.zero;
    }
}
