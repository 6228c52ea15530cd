// Stands in for the NativeShare plugin: the device share sheet; here it only logs what it would share.
using UnityEngine;

public static class NativeShare
{
    public static void Share(string body, string filePath = null, string url = null, string subject = "", string mimeType = "text/html", bool chooser = false, string chooserText = "Select sharing app")
    {
        Debug.Log("[NativeShare] Share body='" + body + "' file='" + filePath + "' url='" + url + "' subject='" + subject + "' mime=" + mimeType + (chooser ? " chooser='" + chooserText + "'" : ""));
    }
}
