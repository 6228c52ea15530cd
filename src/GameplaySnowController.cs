/*
 * Keeps this object 5.5 units above the current character every frame. ToggleSnow switches the
 * object on or off, which also stops or resumes that following.
 */
using UnityEngine;

public class GameplaySnowController : MonoBehaviour
{

    Vector3 tempPos;


    public void ToggleSnow(bool state)
    {
        gameObject.SetActive(state);
    }

    void Update()
    {
        tempPos = Game.EnvironmentGame.CurrentCharacter.transform.position;
        tempPos.y = tempPos.y + 5.5f;

        transform.position = tempPos;
    }
}
