/// <summary>
/// Keys under which UIMgr stacks views; CloseView removes the first match.
/// </summary>
public enum ViewName
{
    Skin,
    login,
    GamePlay
}
