/*
 * Replays one shared death puff animation at a given world position.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
public class GameEffectsCtrl : MonoBehaviour
{
    public Animator DeathPuff;



    public void PlayDeathPuff(Vector3 position)
    {
        DeathPuff.transform.position = position;
        DeathPuff.Rebind();
        DeathPuff.gameObject.SetActive(true);
    }
}
