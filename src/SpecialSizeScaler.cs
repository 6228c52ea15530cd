/*
 * On start, scales this object to 0.75 when the device reports a wide phone, and otherwise leaves
 * it unchanged.
 */
using UnityEngine;

public class SpecialSizeScaler : MonoBehaviour
{
	private void Start()
	{
        if (Game.Manager.gameSystemData.IsWidePhone())
        {
            transform.localScale = new Vector3(0.75f, 0.75f, 0.75f);
        }
	}
}
