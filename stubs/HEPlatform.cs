// Stand-in for the HE platform's device plug-in: there is no device here, so it logs and keeps the
// id of the app it was asked to open.
using UnityEngine;

public static class HEPlatform
{
    public static string openedApp;

    public static void OpenAppWithIdentifier(string identifier)
    {
        Debug.Log("open app " + identifier);
        openedApp = identifier;
    }
}
