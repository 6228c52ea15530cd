/*
 * Build and device settings: the production flag, store links built from the application
 * identifier, and screen shape checks on the main camera's aspect ratio.
 */
using UnityEngine;
using System;

[CreateAssetMenu(fileName = "[Container]GameSystemData", menuName = "Data/Containers/GameSystemData", order = 3)]
public class GameSystemData : ScriptableObject
{
    public static readonly int GameVersion = 1;
    public DebugContainer debugContainer;

    [Header("Is this a build for AppStore/Google play?")] [Tooltip("If not, we will not use real connection servers.")]
    public bool ProductionBuild = false;

    /// <summary>
    /// Debug is enabled exactly when this is not a production build.
    /// </summary>
    [HideInInspector] public bool debugIsEnabled
    {
        get { return !ProductionBuild; }
    }

    public string ApplicationStoreUrl
    {
        get { return String.Format("market://details?id={0}", Application.identifier); }
    }

    public string ApplicationStoreUrlForFb
    {
        get
        {            
            // Web link to the same store page, with the hl parameter setting the page language.
            return String.Format("https://play.google.com/store/apps/details?id={0}&hl=lv", Application.identifier);
        }
    }

    private const string lookupItunesLink = "https://itunes.apple.com/us/lookup?bundleId=";
    public string ItunesAppId = "YOUR_ITUNES_APP_ID";

    /// <summary>
    /// Aspect is width divided by height. Portrait 3:4 (0.75) counts as wide, 9:16 (0.5625) is
    /// neither wide nor narrow, and 9:19.5 (about 0.46) counts as narrow.
    /// </summary>
    public bool IsWidePhone()
    {
        return (Camera.main.aspect > 0.65f);
    }
    
    public bool IsNarrowPhone()
    {
        return (Camera.main.aspect < 0.5f);
    }

    /// <summary>
    /// Always returns false after logging.
    /// </summary>
    public bool IsIPhoneX()
    {
        Debug.Log("Gen shit");
        return false;
    }
    
    /// <summary>
    /// True only when the device model string equals one of the two listed identifiers.
    /// </summary>
    private bool IsIphoneXSafe()
    {
        if (SystemInfo.deviceModel == "iPhone10,3" || SystemInfo.deviceModel == "iPhone10,6")
        {
            return true;
        }

        return false;
    }
}
[SerializeField]
public class ItunesLookUpResponse
{
    /// <summary>
    /// The result count is kept as a string.
    /// </summary>
    public string resultCount;
}
