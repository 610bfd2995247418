/*
 * Toggles the log viewer window with a two-stage touch gesture, run as a small state machine
 * driven from Update. Step1 waits for exactly eight touches that have all just begun or are held
 * still, then switches to Step2. Step2 gives three seconds for exactly nine such touches. Seeing
 * them toggles the window and returns to Step1, while the timeout returns to Step1 without
 * toggling.
 */
using UnityEngine;

public class LogManager : MonoSingleton<LogManager>
{
    public enum StateType
    {
        Step1,
        Step2,
    }

    private class State
    {
        public LogManager logManager;

        public State(LogManager logM)
        {
            logManager = logM;
        }

        public virtual void Update()
        {
        }
    }

    private class StateStep1 : State
    {
        public StateStep1(LogManager logM)
            : base(logM)
        {

        }
        public override void Update()
        {
            bool isFourFingerDown = false;
            if (Input.touchCount == 8 && (((Input.GetTouch (0).phase ==  TouchPhase.Stationary || Input.GetTouch (0).phase ==  TouchPhase.Began) && (Input.GetTouch (1).phase ==  TouchPhase.Stationary || Input.GetTouch (1).phase ==  TouchPhase.Began) && (Input.GetTouch (2).phase ==  TouchPhase.Stationary || Input.GetTouch (2).phase ==  TouchPhase.Began) && (Input.GetTouch (3).phase ==  TouchPhase.Stationary || Input.GetTouch (3).phase ==  TouchPhase.Began) && (Input.GetTouch (4).phase ==  TouchPhase.Stationary || Input.GetTouch (4).phase ==  TouchPhase.Began) && (Input.GetTouch (5).phase ==  TouchPhase.Stationary || Input.GetTouch (5).phase ==  TouchPhase.Began) && (Input.GetTouch (6).phase ==  TouchPhase.Stationary || Input.GetTouch (6).phase ==  TouchPhase.Began)) && (Input.GetTouch (7).phase ==  TouchPhase.Stationary || Input.GetTouch (7).phase ==  TouchPhase.Began)))
            {
                isFourFingerDown = true;
            }
            else
            {
                isFourFingerDown = false;
            }
			

			if (isFourFingerDown)
            {
                logManager.SetState(LogManager.StateType.Step2);
            }
        }

    }
    private class StateStep2 : State
    {
        /// <summary>
        /// Seconds that Step2 waits for the second gesture before giving up.
        /// </summary>
        const float needKeepTime = 3;

        /// <summary>
        /// Starts at zero on each entry to Step2, because SetState builds a fresh state object on
        /// every switch.
        /// </summary>
        float currentKeepTime;
        public StateStep2(LogManager logM)
            : base(logM)
        {

        }
        public override void Update()
        {
            bool isFourFingerDown = false;
            if (Input.touchCount == 9 && (((Input.GetTouch (0).phase ==  TouchPhase.Stationary || Input.GetTouch (0).phase ==  TouchPhase.Began) && (Input.GetTouch (1).phase ==  TouchPhase.Stationary || Input.GetTouch (1).phase ==  TouchPhase.Began) && (Input.GetTouch (2).phase ==  TouchPhase.Stationary || Input.GetTouch (2).phase ==  TouchPhase.Began) && (Input.GetTouch (3).phase ==  TouchPhase.Stationary || Input.GetTouch (3).phase ==  TouchPhase.Began) && (Input.GetTouch (4).phase ==  TouchPhase.Stationary || Input.GetTouch (4).phase ==  TouchPhase.Began) && (Input.GetTouch (5).phase ==  TouchPhase.Stationary || Input.GetTouch (5).phase ==  TouchPhase.Began) && (Input.GetTouch (6).phase ==  TouchPhase.Stationary || Input.GetTouch (6).phase ==  TouchPhase.Began) && (Input.GetTouch (7).phase ==  TouchPhase.Stationary || Input.GetTouch (7).phase ==  TouchPhase.Began)) && (Input.GetTouch (8).phase ==  TouchPhase.Stationary || Input.GetTouch (8).phase ==  TouchPhase.Began)))
            {
                isFourFingerDown = true;
            }
            else
            {
                isFourFingerDown = false;
            }

            // Time is added before the gesture check, so on the frame the total reaches three
            // seconds the timeout wins even if nine touches are down.
            currentKeepTime += Time.deltaTime;

            if (currentKeepTime >= needKeepTime)
            {
                logManager.SetState(LogManager.StateType.Step1);
            }
            else if (isFourFingerDown)
            {
                // After a toggle the machine resets, so toggling again needs the full
                // eight-then-nine sequence.
                logManager.Invoke();
                logManager.SetState(LogManager.StateType.Step1);
            }
        }
    }


    State currentState;
    /// <summary>
    /// Whether Invoke last opened the log window; it starts false, so the first toggle opens it.
    /// </summary>
    bool bShowLog;
    void Awake()
    {
        // A state must exist before the first Update, which calls currentState without a null
        // check.
        SetState(StateType.Step1);
    }

	void Update () {
        currentState.Update();
	}

    public void SetState(StateType type)
    {
        switch (type)
        {
            case StateType.Step1:
                currentState = new StateStep1(this);
                break;
            case StateType.Step2:
                currentState = new StateStep2(this);
                break;
            // Any other value leaves the current state unchanged.
            default:
                break;
        }
    }

    public void Invoke()
    {
        bShowLog = !bShowLog;
        if (bShowLog)
        {
            UIManager.Instance().OpenWindow(WinID.UIShowLog);
        }
        else
        {
            UIManager.Instance().CloseWindow(WinID.UIShowLog);
		}
	}
}
