/*
 * Animates a level panel's mask width between its closed and opened sizes, keeping at most one
 * registered panel open. Every instance adds itself to a static list in Awake. OpenMission closes
 * any other open panel by retargeting it, and each instance's Update then moves its own
 * sizeDelta.x toward its target. Re-enabling a panel that was open starts it closing.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class UILevelMaskScroll : MonoBehaviour {

    private const float OPEN_SPEED = 1000.0f;

    public float closedMaskPosition = 530.0f;
    public float openedMaskPosition = 0.0f;
    public Image tableHighlight;

    bool opened = false;

    /// <summary>
    /// Shared by all instances; destroying any one instance empties the whole list.
    /// </summary>
    static List<UILevelMaskScroll> levelMasks = new List<UILevelMaskScroll>();

    RectTransform rectTransform;
    bool moving = false;
    float targetPosition;
    float prevPos;

    private void Awake()
    {
        levelMasks.Add(this);
        rectTransform = GetComponent<RectTransform>();
    }

    private void OnEnable()
    {
        if (opened)
        {
            opened = false;

            moving = true;
            targetPosition = closedMaskPosition;
            // The starting width lets Update notice when a step passes the target.
            prevPos = rectTransform.sizeDelta.x;

            tableHighlight.enabled = false;
        }
    }

    private void OnDestroy()
    {
        levelMasks.Clear();
    }

    // Update is called once per frame    
    private void Update () {
        if (!moving)
        {
            return;
        }

        Vector2 pos = rectTransform.sizeDelta;
        // Moves 1000 units per second toward the target. Example: width 530, target 0 and a 0.02 s
        // frame give 510.
        if (pos.x > targetPosition)
        {
            pos.x -= Time.deltaTime * OPEN_SPEED;
        }
        else
        {
            pos.x += Time.deltaTime * OPEN_SPEED;
        }

        // Stops when the last step crossed the target, then snaps onto it. Example: prevPos 10 and
        // a step to -10 with target 0 become exactly 0.
        if (pos.x < targetPosition && prevPos > targetPosition ||
            pos.x > targetPosition && prevPos < targetPosition)
        {
            pos.x = targetPosition;
            moving = false;
        }

        rectTransform.sizeDelta = pos;
        prevPos = pos.x;
    }

    public void OpenMission()
    {
        // A panel that is already open is not re-animated.
        if(opened)
        {
            return;
        }

        opened = true;
        tableHighlight.enabled = true;

        moving = true;
        targetPosition = openedMaskPosition;
        prevPos = rectTransform.sizeDelta.x;

        // Closes every other open panel, highlight included.
        for (int i = 0; i < levelMasks.Count; ++i)
        {
            if(levelMasks[i] != this && levelMasks[i].opened)
            {
                levelMasks[i].opened = false;
                levelMasks[i].moving = true;
                levelMasks[i].targetPosition = levelMasks[i].closedMaskPosition;
                levelMasks[i].prevPos = levelMasks[i].rectTransform.sizeDelta.x;

                levelMasks[i].tableHighlight.enabled = false;
            }
        }
    }

    public void CloseMission()
    {
        opened = false;
        tableHighlight.enabled = false;

        moving = true;
        targetPosition = closedMaskPosition;
    }
}
