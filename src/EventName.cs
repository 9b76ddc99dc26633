/// <summary>
/// The events EventMgr dispatches; DisEvent passes each one's int value to handlers.
/// </summary>
public enum EventName
{
    AdMoiveEnd,
    AdClose,
    AdRequestCallBack,
    UpdatePlayerSkin
}
