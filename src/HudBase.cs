/*
 * Shows or hides this component's GameObject, and on showing resets any attached CanvasGroup to
 * fully opaque.
 */
using System;
using UnityEngine;
using UnityEngine.Serialization;
using Debug = System.Diagnostics.Debug;
using Object = System.Object;

public class HudBase : MonoBehaviour
{
    public BannerFitter[] BannerFitter;
    
    public void Activate()
    {
        gameObject.SetActive(true);
        // Activating alone would leave a faded-out CanvasGroup invisible, so alpha is forced back
        // to 1.
        if(GetComponent<CanvasGroup>() != null)
            GetComponent<CanvasGroup>().alpha = 1f;
    }
    
    public void Deactivate()
    {
        gameObject.SetActive(false);
    }
}
