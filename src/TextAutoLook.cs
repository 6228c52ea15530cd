/*
 * Each frame tilts this object by the negated pitch of the camera-to-object direction, keeping yaw
 * and roll at zero.
 */
using UnityEngine;

public class TextAutoLook : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        Vector3 dir = transform.position - Game.EnvironmentGame.CameraGame.transform.position;
        Quaternion targetedRot = Quaternion.LookRotation(dir, Vector3.up);
        Vector3 initial = targetedRot.eulerAngles;
        initial.z = 0;
        initial.y = 0;

        transform.eulerAngles = -initial;
    }
}
