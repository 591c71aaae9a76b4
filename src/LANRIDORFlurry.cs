using UnityEngine;
using FlurrySDK;

/// <summary>
/// The game's analytics: hands each event on to the analytics service.
/// </summary>
public class LANRIDORFlurry : MonoBehaviour
{
    public void pSetEventStr(string eventName)
    {
        Flurry.LogEvent(eventName);
    }

    public void pEndTimedEvent(string eventName)
    {
        Flurry.EndTimedEvent(eventName);
    }
}
