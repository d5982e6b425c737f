/*
 * Level prefab component that marks the unit's start and target points, each falling back to the
 * origin when unset. GameCtrl calls Release before destroying it.
 */
using UnityEngine;

public class GameLevel : MonoBehaviour {

    public Transform posTsf;
    public Transform posTarget;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void Release() {

    }

    public Vector3 GetStartPos() {
        if(null == posTsf) {
            return Vector3.zero;
        }
        return posTsf.position;
    }

    public Vector3 GetTargetPos() {
        if (null == posTarget) {
            return Vector3.zero;
        }
        return posTarget.position;
    }
}
