/// <summary>
/// Extension methods that set or read a GameObject's own active flag, not its hierarchy state.
/// </summary>
public static class GameObjectExtention
{
    public static void IsActive(this UnityEngine.GameObject self, bool isactive)
    {
        self.SetActive(isactive);
    }

    public static bool IsActive(this UnityEngine.GameObject self)
    {
        return self.activeSelf;
    }
}
