/*
 * Player character that adds one behaviour, switching every object in OnlyPigVisuals on or off
 * together; its type also picks the carried pig model.
 */
using UnityEngine;

public class CharacterBadPig : CharacterPlayer
{
    public GameObject[] OnlyPigVisuals;
    public GameObject[] BikeAction1Particles;
    public GameObject BikeAction2Particles;
    public GameObject BikeSpecialParticles;

    public void SetPigVisualStates(bool state)
    {
        for (int i = 0; i < OnlyPigVisuals.Length; i++)
        {
            OnlyPigVisuals[i].SetActive(state);
        }
    }
}
