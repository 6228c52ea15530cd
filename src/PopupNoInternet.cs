/*
 * Closes the no-internet popup through the popup manager.
 */
using UnityEngine;

public class PopupNoInternet : Popup {

	public void CloseNow()
    {
        Game.Popups.CloseNoInternet();
    }

}
