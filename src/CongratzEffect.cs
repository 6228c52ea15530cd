/*
 * Rebinds the pivot's Animator before activating it, so the effect plays from the start.
 */
using UnityEngine;

public class CongratzEffect : MonoBehaviour
{
    public GameObject Pivot;

    public void Show()
    {
        Pivot.GetComponent<Animator>().Rebind();
        Pivot.SetActive(true);
    }
}
