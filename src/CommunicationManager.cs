using System;

/// <summary>
/// The scene update tick the socket clients hand their queued messages out on.
/// </summary>
public static class CommunicationManager
{
    public static event EventHandler SceneUpdate;
}
