/*
 * On start, sets this object's scale to one and its world z to 90.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIScreenspaceCameraFix : MonoBehaviour {

    void Start()
    {
        transform.localScale = Vector3.one;
        Vector3 pos = transform.position;
        pos.z = 90f;
        transform.position = pos;
    }
}
