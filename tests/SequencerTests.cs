/*
 * Builds a cut scene in code and plays it through SequencerPlay.PlaySeq, advancing the engine in
 * fixed 0.1 s steps and checking the label and the finish callback after each stretch of time. The
 * scene is one sequence with one timeline aimed at a caption label, holding a move event and a
 * typing event. The helpers build the tree the events live in: the sequence, a container naming
 * the affected object, a timeline object, and one child object per event.
 */
using UnityEngine;
using Xunit;

// Cut scenes: a sequence holding the game's own timeline events, played through SequencerPlay.
public class SequencerTests
{
    [Fact]
    public void SequenceRunsItsEventsInTimeOrderThenCallsFinish()
    {
        EngineLoop.Reset();
        USSequencer seq = new GameObject("Seq").AddComponent<USSequencer>();
        seq.Duration = 2.5f;
        UILabel label = new GameObject("Caption").AddComponent<UILabel>();
        Transform timeline = AddTimeline(seq, label.transform);

        NGUIPrintText print = AddEvent<NGUIPrintText>(timeline, 1f, 1f);
        print.textToPrint = "Hello";
        print.printRatePerCharacter = 0.2f;
        // Added after the print event but firing earlier (0.5 s against 1 s), so the asserts show
        // that events run by FireTime, not by the order they were added.
        USSetTransform place = AddEvent<USSetTransform>(timeline, 0.5f, 0f);
        place.SetLocalPosition = true;
        place.localPosition = new Vector3(0, 40, 0);

        int finished = 0;
        SequencerPlay.PlaySeq(seq, () => finished++);

        // Clock at 0.4 s is still before the move at 0.5 s; at 0.7 s the label has moved, while
        // the print, which starts at 1 s, has shown nothing yet.
        Run(0.4f);
        Assert.Equal(Vector3.zero, label.transform.localPosition);
        Run(0.3f);
        Assert.Equal(new Vector3(0, 40, 0), label.transform.localPosition);
        Assert.Equal("", label.text);
        // The asserts expect one character per 0.2 s counted from 1 s: one character at 1.3 s,
        // four at 1.9 s, all five at 2.1 s. The finish callback waits for the sequence's 2.5 s,
        // first passed at 2.6 s.
        Run(0.6f);
        Assert.Equal("H", label.text);
        Run(0.6f);
        Assert.Equal("Hell", label.text);
        Run(0.2f);
        Assert.Equal("Hello", label.text);
        Assert.Equal(0, finished);
        Run(0.5f);
        Assert.Equal(1, finished);
        // The finish handler stops the sequence, and a stopped print event hides its label.
        Assert.False(seq.IsPlaying);
        Assert.False(label.gameObject.activeSelf);
    }

    static Transform AddTimeline(USSequencer seq, Transform affected)
    {
        GameObject container = new GameObject("Timelines for " + affected.name);
        container.transform.parent = seq.transform;
        container.AddComponent<USTimelineContainer>().AffectedObject = affected;
        GameObject timeline = new GameObject("Timeline");
        timeline.transform.parent = container.transform;
        timeline.AddComponent<USTimelineEvent>();
        return timeline.transform;
    }

    /// <summary>
    /// Each event sits on its own object named after its type, parented under the timeline built by
    /// AddTimeline.
    /// </summary>
    static T AddEvent<T>(Transform timeline, float fireTime, float duration) where T : USEventBase
    {
        T evt = new GameObject(typeof(T).Name).AddComponent<T>();
        evt.transform.parent = timeline;
        evt.FireTime = fireTime;
        evt.Duration = duration;
        return evt;
    }

    static void Run(float seconds)
    {
        // The step count is rounded, so a quotient a hair off a whole number, as 0.3 / 0.1 can be
        // in floats, still gives three steps rather than two.
        for (int i = 0; i < Mathf.RoundToInt(seconds / 0.1f); i++)
        {
            EngineLoop.Step(0.1f);
        }
    }
}

