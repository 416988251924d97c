// Stand-in for the analytics SDK (GoogleAnalyticsV4 and AppViewHitBuilder), a service that is not
// rebuilt: sessions and screens are reported on the output.
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour
{
    public static GoogleAnalyticsV4 instance;

    void Awake()
    {
        if (instance == null) instance = this;
    }

    public void StartSession() => Engine.Log("analytics session started");
    public void StopSession() => Engine.Log("analytics session stopped");
    public void LogScreen(AppViewHitBuilder builder) => Engine.Log("analytics screen " + builder.screenName);
}

public class AppViewHitBuilder
{
    internal string screenName;

    public AppViewHitBuilder SetScreenName(string screenName)
    {
        this.screenName = screenName;
        return this;
    }
}
