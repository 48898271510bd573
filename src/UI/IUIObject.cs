namespace UI
{
    /// <summary>
    /// UIManager.Init hands the stage manager to every one of these under the UI root.
    /// </summary>
    public interface IUIObject
    {
        void Init(BaseGameManager manager);
    }
}
