/// <summary>
/// The platform bridge to the Android SDK. No SDK is here, so calls fail as the base class's do.
/// </summary>
public class AndroidPlatformPlugin : PlatformPlugin
{
}
