/// <summary>
/// Holds the Player that GameMain creates and the bullet skin trial state.
/// </summary>
public class GameMgr
{
    public Player m_Player;
    public BulletControl m_BulletControl = new BulletControl();
}
