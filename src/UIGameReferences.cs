/*
 * Gives other code access to the in-game timer, coin and special-ability controllers.
 */
using UnityEngine;

public class UIGameReferences : MonoBehaviour
{
	public TimerController timerCtrl;

    public GameCoinsCtrl gameCoins;
    
    public SpecialAbilityCtrl SpecialAbility;
}
