/*
 * Writes each analytics event to the Unity log as one line: the event type, then its key/value
 * strings joined by spaces. Gift events add the pair "state" and the gift event type's name.
 */
using UnityEngine;

/// <summary>
/// Analytics events: each is logged as its type and key/value strings.
/// </summary>
public static class CollectInfoEvent
{
    public enum EventType
    {
        Loading,
        Guide,
        GameGuide,
        Player_WakeUp,
        Pet_WakeUp,
        Pet_Upgrade,
        Reward_MonthCard,
        Gift_NewPlayerGift,
        Gift_OneKeyFullLevel,
        Gift_OneKeyFullPet,
        Gift_Pet,
        Gift_Discount,
    }

    public static void SendEvent(EventType eventType, params string[] keyValues)
    {
        // For example, SendEvent(EventType.Guide, "step", "2") logs "Event Guide: step 2".
        Debug.Log("Event " + eventType + ": " + string.Join(" ", keyValues));
    }

    public static void SendGiftEvent(EventType eventType, GiftEventType giftEventType)
    {
        SendEvent(eventType, "state", giftEventType.ToString());
    }
}
