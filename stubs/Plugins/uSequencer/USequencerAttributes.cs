// Stand-in for uSequencer's editor attributes: the menu path and the display name of an event class.
using System;

[AttributeUsage(AttributeTargets.Class)]
public class USequencerEventAttribute : Attribute
{
    public string EventPath { get; private set; }

    public USequencerEventAttribute(string eventPath)
    {
        EventPath = eventPath;
    }
}

[AttributeUsage(AttributeTargets.Class)]
public class USequencerFriendlyNameAttribute : Attribute
{
    public string FriendlyName { get; private set; }

    public USequencerFriendlyNameAttribute(string friendlyName)
    {
        FriendlyName = friendlyName;
    }
}
