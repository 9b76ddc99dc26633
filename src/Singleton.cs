/// <summary>
/// A single shared instance holding the managers; m_GSdk stays null until GameMain's Start adds the
/// SDK.
/// </summary>
public class Singleton
{
    public static Singleton Instance = new Singleton();

    public UIMgr m_UIMgr = new UIMgr();
    public EventMgr m_EventMgr = new EventMgr();
    public MusicMgr m_MusicMgr = new MusicMgr();
    public GameDataMgr m_GameDataMgr = new GameDataMgr();
    public GameMgr m_GameMgr = new GameMgr();
    public GSdk m_GSdk;
}
