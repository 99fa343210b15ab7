using UnityEngine;

public class TrajectoryGenerator : MonoBehaviour
{
    public GameObject generatedObject;

    void OnEnable()
    {
        Vector3 origin = transform.position;
        // Dividing by fixedDeltaTime turns per-step speed into per-second speed, e.g. 0.2 at 0.02
        // s gives a forward force of 10.
        Vector3 force = Vector3.up * 8f + new Vector3(0f, 0f, (GameController.instance.PlayerSpeed * (1f / Time.fixedDeltaTime)));

        ObjectPooler.instance.DrawTrajectory(generatedObject, origin, force, 0f, 1f, true);
    }

}
