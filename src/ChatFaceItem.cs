/// <summary>
/// Two empty WinItem subclasses that add no members of their own.
/// </summary>
public class IconFace : WinItem
{
    public IconFace()
    {
    }
}

public class WordFace : WinItem
{
    public WordFace()
    {
    }
}
