/// <summary>
/// Which input layer receives touches: nothing while loading, the guide while a guide runs, else
/// the UI.
/// </summary>
public class EventLayerController : SingletonBase<EventLayerController>
{
    public EventLayer curEventLayer = EventLayer.UI;

    public void SetEventLayer(EventLayer eventLayer)
    {
        curEventLayer = eventLayer;
    }
}
