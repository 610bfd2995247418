/// <summary>
/// A node of the UI flow; only its kinds are used (MapScene.OnExitEarth compares with the main city).
/// </summary>
public class UINode
{
    public enum UIType
    {
        TYPE_MAINCITY,
    }
}
