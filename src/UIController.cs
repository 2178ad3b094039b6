/// <summary>
/// Base for menu controllers: Start subscribes six virtual no-op handlers to events on GameManager,
/// UserManager and UIManager, and OnDestroy removes the same six. A subclass overrides only the
/// handlers it needs and is notified while it is alive.
/// </summary>
public class UIController : UINode
{
    public virtual void Start()
    {
        Singleton<GameManager>.Instance.onUpdateCurrentGame += this.onUpdateCurrentGame;
        Singleton<UserManager>.Instance.onUpdateUser += this.onUpdateUser;
        Singleton<UserManager>.Instance.onUpdateGames += this.onUpdateGames;
        Singleton<UserManager>.Instance.onUpdateDefiedGames += this.onUpdateDefiedGames;
        Singleton<UIManager>.Instance.onRefreshRequested += this.onRefreshRequested;
        Singleton<UIManager>.Instance.onPopupHide += this.onPopupHide;
    }

    public virtual void OnDestroy()
    {
        // Unsubscribing mirrors Start. A NullReferenceException is swallowed so teardown does not
        // throw, but detaching stops at the line that raised it.
        try
        {
            Singleton<GameManager>.Instance.onUpdateCurrentGame -= this.onUpdateCurrentGame;
            Singleton<UserManager>.Instance.onUpdateUser -= this.onUpdateUser;
            Singleton<UserManager>.Instance.onUpdateGames -= this.onUpdateGames;
            Singleton<UserManager>.Instance.onUpdateDefiedGames -= this.onUpdateDefiedGames;
            Singleton<UIManager>.Instance.onRefreshRequested -= this.onRefreshRequested;
            Singleton<UIManager>.Instance.onPopupHide -= this.onPopupHide;
        }
        catch (System.NullReferenceException) { }
    }

    /// <summary>
    /// refresh, begin, end and reset are empty hooks for subclasses.
    /// </summary>
    public virtual void refresh()
    {
    }

    public virtual void begin()
    {
    }

    public virtual void end()
    {
    }

    public virtual void reset()
    {
    }

    /// <summary>
    /// updated is the flag passed by GameManager's onUpdateCurrentGame event.
    /// </summary>
    protected virtual void onUpdateCurrentGame(bool updated) { }
    protected virtual void onUpdateUser() { }
    protected virtual void onUpdateGames() { }
    protected virtual void onUpdateDefiedGames() { }
    protected virtual void onRefreshRequested() { }

    protected virtual void onPopupHide() { }
}
