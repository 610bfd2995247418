/*
 * Lets a battle accept only one expected move while the event runs. Firing installs a validator on
 * the battle that accepts only a move from FromGrid to ToGrid for Camp. It also saves the current
 * UI camera's touch and mouse settings and turns both off. An accepted move stops the event.
 * StopEvent and OnDisable clear the validator and give input back.
 */
using System;
using UnityEngine;

[USequencerEvent("BattleEvent/Move Grid Validator)")]
[USequencerFriendlyName("Move Grid Validator")]
class USMoveGridValidator : USEventBase
{
    [NonSerialized]
    USSequencer parent;
    public HeroEraProto.CampType Camp;
    public int FromGrid;
    public int ToGrid;

    [NonSerialized]
    bool useTouch = true;
    [NonSerialized]
    bool useMouse = true;
    [NonSerialized]
    bool inputDisabled;

    public override void FireEvent()
    {
        // The array is read as from grid, to grid, camp number. A match stops the event from
        // inside the callback and returns true; any other move is refused.
        Battle.Instance.MoveValidator = delegate(int[] ftc)
        {
            if (FromGrid == ftc[0] && ToGrid == ftc[1] && (int)Camp == ftc[2])
            {
                StopEvent();
                return true;
            }
            Main.Log("The target does not meet.");
            return false;
        };
        if (UICamera.current != null)
        {
            useTouch = UICamera.current.useTouch;
            useMouse = UICamera.current.useMouse;
            UICamera.current.useTouch = false;
            UICamera.current.useMouse = false;
            // Records that input was turned off, so that OnDisable and OnEnable touch the UI
            // camera only in that case.
            inputDisabled = true;
        }
    }

    public override void ProcessEvent(float deltaTime)
    {
    }

    public override void StopEvent()
    {
        // Removing the validator first ends the check before input is handed back.
        Battle.Instance.MoveValidator = null;
        if (UICamera.current != null)
        {
            UICamera.current.useTouch = useTouch;
            UICamera.current.useMouse = useMouse;
            inputDisabled = false;
        }

        base.StopEvent();
    }

    public static void SetParams(USSequencer seq)
    {
        USMoveGridValidator evt = seq.GetComponentInChildren<USMoveGridValidator>();
        if (evt != null)
        {
            // Links the first validator event under the sequencer back to that sequencer.
            evt.parent = seq;
        }
        return;
    }

    void OnDisable()
    {
        if (Battle.Instance)
        {
            Battle.Instance.MoveValidator = null;
        }
        // Gives input back if the object is disabled while the event is still running.
        if (inputDisabled && UICamera.current != null)
        {
            UICamera.current.useTouch = useTouch;
            UICamera.current.useMouse = useMouse;
        }
    }

    /// <summary>
    /// Input given back by OnDisable while the event runs is switched off again when it resumes.
    /// </summary>
    void OnEnable()
    {
        if (inputDisabled && UICamera.current != null)
        {
            UICamera.current.useTouch = false;
            UICamera.current.useMouse = false;
        }
    }
}
