using UnityEngine;

/// <summary>
/// Pins the racket's local pose every frame.
/// </summary>
public class HoldBattledore : MonoBehaviour {
    public tk2dSprite Battledore;

    // 球拍的Stay
    Vector3 LocalPosition;
    /// <summary>
    /// Captured in Start, so any pose set in the editor is the one enforced.
    /// </summary>
    Quaternion LocalRotation;
    // Use this for initialization
    void Start () {
        LocalPosition = Battledore.transform.localPosition;
        LocalRotation = Battledore.transform.localRotation;
    }
	
	// Update is called once per frame
	void Update () {

        // 在Pause和Video状态之下维持稳定，防止由于摄像机瞬移而产生位置偏移导致球拍移动的问题
        Battledore.transform.localPosition = LocalPosition;
        Battledore.transform.localRotation = LocalRotation;
    }
}
