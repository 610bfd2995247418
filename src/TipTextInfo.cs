/// <summary>
/// Holds the text and on-screen seconds of one floating tip.
/// </summary>
public class TipTextInfo
{
    public string strContent;
    public float durTime;
    public object eventObj_;
}
