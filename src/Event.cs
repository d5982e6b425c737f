/// <summary>
/// What EventManager hands to the handlers of an event: the event's name.
/// </summary>
public class Event {
    public string name;
}
