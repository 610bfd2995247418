/// <summary>
/// The platform bridge when the SDK is off (editor and this build): it calls no SDK.
/// </summary>
public class EditorPlatformPlugin : PlatformPlugin
{
}
