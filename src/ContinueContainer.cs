/*
 * Rebinds the Animator before activating, so the container's animation restarts each time.
 */
using UnityEngine;

public class ContinueContainer : MonoBehaviour
{
    public void Initialize()
    {
        base.GetComponent<Animator>().Rebind();
        base.gameObject.SetActive(true);
    }
}
