/// <summary>
/// Analytics calls, handed to the Flurry SDK.
/// </summary>
public static class MyFlurry
{
    public static void onStartSession()
    {
        FlurryAgent.StartSession(MyConstants.flurry_api_key);
    }

    public static void onEndSession()
    {
        FlurryAgent.EndSession();
    }

    public static void logEvent(string Pevent)
    {
        FlurryAgent.LogEvent(Pevent);
    }
}
