using UnityEngine;

public class TrajectoryGenerator : MonoBehaviour
{
    public GameObject generatedObject;

    void OnEnable()
    {
        Vector3 origin = transform.position;
        // PlayerSpeed is per 0.02 s as the player moves it, so dividing by 0.02 turns it into
        // per-second speed, e.g. 0.2 gives a forward force of 10.
        Vector3 force = Vector3.up * PlayerMovement.JUMP_FORCE + new Vector3(0f, 0f, (GameController.instance.PlayerSpeed * (1f / 0.02f)));

        ObjectPooler.instance.DrawTrajectory(generatedObject, origin, force, 0f, 1f, true);
    }

}
