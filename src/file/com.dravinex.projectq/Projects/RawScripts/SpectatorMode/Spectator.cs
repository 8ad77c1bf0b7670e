
/// <summary>
/// Process-wide spectator singleton that owns an event manager and a context built around it.
/// Update creates the instance if it is missing, stores the play mode and the from-title flag, and
/// then passes the data on to the context. Destroy clears the static instance and destroys the
/// ingame progress and spectator log singletons if they exist.
/// </summary>
public class Spectator
{
    public static Spectator inst;

    public PlayMode PlayMode
    {
        get; set;
    }

    public readonly SpectateEventManager eventManager;
    public readonly SpectatorContext context;

    public SpectatorSceneType SceneType;

    public bool FromTitle { get; set; }

    public Spectator()
    {
        this.eventManager = new SpectateEventManager();
        // The context is built with this instance's event manager, so the two share one manager.
        this.context = new SpectatorContext(this.eventManager);
    }

    public static void Init()
    {
        if (inst == null)
            inst = new Spectator();
    }

    public void Update(BlackSurvival.Model.MyInfoData data, bool fromTitle)
    {
        Init();

        // The mode number from the data is cast directly to the PlayMode enum.
        PlayMode = (PlayMode)data.mode;
        FromTitle = fromTitle;

        context.Update(data);
    }

    public void Destroy()
    {
        // The static is cleared first, so the next Init builds a new instance with a fresh
        // context.
        inst = null;

        if (SingletonMonoBehaviour<IngameProgress>.Instance != null)
            SingletonMonoBehaviour<IngameProgress>.Instance.Destroy();

        if (SingletonMonoBehaviour<SpectatorLogProcess>.Instance != null)
            SingletonMonoBehaviour<SpectatorLogProcess>.Instance.Destroy();
    }
}
