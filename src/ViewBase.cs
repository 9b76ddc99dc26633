public class ViewBase
{
    public virtual void Init()
    {
    }

    public virtual void OnRegister()
    {
    }

    public virtual void OnUnRegister()
    {
    }

    public virtual void Exit()
    {
    }

    /// <summary>
    /// Called when the view shown over this one closes.
    /// </summary>
    public virtual void BackToMe()
    {
    }
}
