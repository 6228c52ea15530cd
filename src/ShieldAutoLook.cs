/*
 * Each frame turns this object's yaw to face the game camera, adding 180 degrees to the
 * away-facing look rotation, with a fixed x tilt and zero roll.
 */
using UnityEngine;

public class ShieldAutoLook : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        Vector3 dir = transform.position - Game.EnvironmentGame.CameraGame.transform.position;
        Quaternion targetedRot = Quaternion.LookRotation(dir, Vector3.up);
        Vector3 initial = targetedRot.eulerAngles;
        initial.x = -51.754f;
        initial.z = 0;
        initial.y += 180;
        transform.eulerAngles = initial;
    }
}
