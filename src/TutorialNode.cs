using UnityEngine;

// Tutorial nodes, lock and unlock controls and toggle displayers.
// Drop some of them around and you may arrange a few lessons.
public class TutorialNode : MonoBehaviour
{
    public string tutorialMessage;
    public TutorialHint hintType;

    public bool upLocked = true;
    public bool downLocked = true;
    public bool leftLocked = true;
    public bool rightLocked = true;
    public bool shootLocked = true;
    
    /// <summary>
    /// Only the player triggers a node, and not while rolling back. On entry the node shows its
    /// hint and applies all five lock flags together.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Player" && !PlayerController.instance.RollingBack)
        {
            TutorialController.instance.SetTutorialHint(hintType, transform.position);
            TutorialController.instance.SetControlsLocks(upLocked, downLocked, leftLocked, rightLocked, shootLocked);
        }
    }
}
