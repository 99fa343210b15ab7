/*
 * Bobs a UI element up and down around its starting local y. y = start + sin(time × 4) × 7, so it
 * swings ±7 units with a period of about 1.57 s; x and z are left unchanged.
 */
using UnityEngine;

public class UITapMove : MonoBehaviour {

    const float MOVE_SCALE = 7.0f;
    const float MOVE_SPEED = 4.0f;

    RectTransform rectTransform;
    Vector3 origPosition;

    private void Awake()
    {
        rectTransform = GetComponent<RectTransform>();
        // Captured once, so later layout changes to the element's y are overwritten by the
        // bobbing.
        origPosition = rectTransform.localPosition;
    }

    // Update is called once per frame
    void Update () {

        Vector3 tmpPos = rectTransform.localPosition;
        tmpPos.y = origPosition.y + Mathf.Sin(Time.timeSinceLevelLoad * MOVE_SPEED) * MOVE_SCALE;

        rectTransform.localPosition = tmpPos;        
    }
}
