/*
 * Wraps a child camera and turns FingerGestures input into camera behaviour according to CamType.
 * In pan mode, drags move the rig inside the scene border, release starts an inertial glide, and
 * leaving the border triggers a short rollback tween. In rotate mode, drags are forwarded to the
 * OnRot* callbacks. Static mode unsubscribes from the gestures, except when Local mode subscribes
 * them at start. Pinch changes the field of view only in the "zone" camera scene, and the view
 * snaps back into 56..75 when the pinch ends. Gesture subscriptions are tied to Panable, and
 * OnDestroy clears them.
 */
using System;
using UnityEngine;
using Fog;

public class CameraControl : MonoBehaviour
{
	/// <summary>
	/// These are the field-of-view limits that pinch zoom checks before each step. OnPinchEnd snaps
	/// the view back to 3 degrees inside each limit.
	/// </summary>
	private const int MaxView = 78;
	private const int MinView = 53;

	public enum CamType
	{
		CAM_Pan = 0,
		CAM_Rot = 1,
		Static  = 2,
	}

	/// <summary>
	/// This holds the glide tween started at the end of a pan drag. Finger down, Reset and AlignTo
	/// dispose it, and OnDragBegin refuses to start a drag while it exists.
	/// </summary>
	private iTween inertialMover = null;
	private Vector2 dragSpeed;
	private bool isDragging = false;
	
	/// <summary>
	/// The mask is captured the first time ControledCamera resolves the camera, and Show restores
	/// it.
	/// </summary>
	private int oldCullingMask = 0;
	
	private bool panable = false;
	public Action<int, Vector2> onFingerDown;
	public Action<Vector2, FingerGestures.SwipeDirection, float> onSwipe;
	public Action<GameObject> onTap;

	private bool pinchBegin = false;

	private iTween inertialScaler = null;

	private Camera controledCamera = null;
	/// <summary>
	/// This stays true while a rollback tween runs. All pan handlers ignore input until the tween's
	/// oncomplete clears it.
	/// </summary>
	private bool rollback = false;

	public Action<Vector2,Vector2> OnRotDragStart;
	public Action<Vector2,Vector2> OnRotDragMove;
	public Action<Vector2> OnRotDragEnd;

	private CamType cameraType = CamType.Static;

	private CameraControl target = null;

	public CamType CameraType
	{
		get
		{
			return cameraType;
		}
		set
		{
			// Pan also zeroes the child camera's local rotation. Both Pan and Rot subscribe to the
			// gestures and Static unsubscribes, and Panable changes before cameraType is stored.
			switch(value)
			{
			case CamType.CAM_Pan:
				this.ControledCamera.transform.localEulerAngles = Vector3.zero;
				Panable = true;
				break;
			case CamType.CAM_Rot:
				Panable = true;
				break;
			default:
				Panable = false;
				break;
			}
			cameraType = value;
		}
	}

	public Vector2 DragSpeed
	{
		set
		{
			dragSpeed = value;
		}
	}
	// Use this for initialization
	void Start ()
	{
        // In Local mode the gestures are subscribed even while the type is still Static. Drags
        // then match no case, but taps and finger-down events are still forwarded.
        if (Main.instance.Local)
        {
		    Panable = true;
        }
	}

	public bool Show
	{
		set
		{
			// A false value draws nothing by using mask 0. The clear flags are forced to
			// SolidColor in both cases.
			this.ControledCamera.cullingMask = (value ? oldCullingMask : 0);
			this.ControledCamera.clearFlags = CameraClearFlags.SolidColor;
		}
	}


	private bool Panable
	{
		get
		{
			return this.panable;
		}
		set
		{
			// The FingerGestures events are static, so this guard keeps each handler added at most
			// once; adding it twice would call it twice.
			if(this.panable != value)
			{
				if(value)
				{
					FingerGestures.OnFingerDown += OnFingerDown;
					FingerGestures.OnDragMove += OnDragMove;
					FingerGestures.OnSwipe += OnSwipe;
					FingerGestures.OnDragBegin += OnDragBegin;
					FingerGestures.OnDragEnd += OnDragEnd;
					FingerGestures.OnTap += OnTap;

					FingerGestures.OnPinchBegin += OnPinchBegin;
					FingerGestures.OnPinchMove += OnPinchMove;
					FingerGestures.OnPinchEnd += OnPinchEnd;
				}
				else
				{
					FingerGestures.OnFingerDown -= OnFingerDown;
					FingerGestures.OnDragMove -= OnDragMove;
					FingerGestures.OnSwipe -= OnSwipe;
					FingerGestures.OnDragBegin -= OnDragBegin;
					FingerGestures.OnDragEnd -= OnDragEnd;
					FingerGestures.OnTap -= OnTap;

					FingerGestures.OnPinchBegin -= OnPinchBegin;
					FingerGestures.OnPinchMove -= OnPinchMove;
					FingerGestures.OnPinchEnd -= OnPinchEnd;
				}
				this.panable = value;
			}
		}
	}

	void OnDestroy()
	{
		Panable = false;
	}
	
	void OnFingerDown(int fingerIndex,Vector2 fingerPos)
	{
		try
		{
		if(!this.gameObject.activeSelf)
			return;

		// Any touch stops the glide so the user can grab the camera mid-motion. Exceptions are
		// logged rather than thrown back into the gesture dispatcher.
		if(inertialMover != null)
		{
			inertialMover.Dispose();
			inertialMover = null;
		}

		if(onFingerDown != null)
			onFingerDown(fingerIndex, fingerPos);
		}
		catch(System.Exception e)
		{
			Debug.LogException(e);
		}
	}

	void OnSwipe(Vector2 startPos, FingerGestures.SwipeDirection direction,float velocity)
	{
		try
		{
		if(onSwipe != null)
			onSwipe(startPos, direction, velocity);
		}
		catch(System.Exception e)
		{
			Debug.LogException(e);
		}
	}

	void OnTap(Vector2 fingerPos, int tapCount)
	{
		try
		{
		if(onTap == null)
			return;
		if(!this.gameObject.activeSelf)
			return;

		// Taps during a drag are ignored. Only a physics hit within 1000 units of the controlled
		// camera reaches onTap.
		if(isDragging)
			return;

		RaycastHit hit;
		
		Ray ray = controledCamera.ScreenPointToRay(fingerPos);
		if(Physics.Raycast(ray, out hit,1000))
		{
			onTap(hit.collider.gameObject);
		}
		}
		catch(System.Exception e)
		{
			Debug.LogException(e);
		}
	}

	void OnDragMove(Vector2 fingerPos, Vector2 delta)
	{
		try
		{
		// isDragging is set only by OnDragBegin, so moves after a refused drag begin are dropped.
		if(!isDragging)
		return;
		if(!this.gameObject.activeSelf)
			return;

		switch(cameraType)
		{
		case CamType.CAM_Pan:
			PanDragMove(fingerPos, delta);
			break;
		case CamType.CAM_Rot:
			if(OnRotDragMove != null)
				OnRotDragMove(fingerPos, delta);
			break;
		}
		}
		catch(System.Exception e)
		{
			Debug.LogException(e);
		}
	}
	
	void OnDragBegin(Vector2 fingerPos, Vector2 startPos)
	{
		try
		{
		// Unity's object truth test is false for a null or destroyed tween. OnFingerDown normally
		// disposes the glide before the drag begins.
		if(inertialMover) // if mover is not null
			return;
        if (!this.gameObject.activeSelf)
            return;

		isDragging = true;
		
		switch(cameraType)
		{
		case CamType.CAM_Pan:
			PanDragBegin(fingerPos, startPos);
			break;
		case CamType.CAM_Rot:
			if(OnRotDragStart != null)
				OnRotDragStart(fingerPos, startPos);
			break;
		}
		}
		catch(System.Exception e)
		{
			Debug.LogException(e);
		}
    }

    void OnDragEnd(Vector2 fingerPos)
    {
		try
		{
		if(!isDragging) // end後方才執行者，故此行為進行拖拽已進行銷毀
			return;
		if(!this.gameObject.activeSelf)
			return;

		switch(cameraType)
		{
		case CamType.CAM_Pan:
			PanDragEnd(fingerPos);
			break;
		case CamType.CAM_Rot:
			if(OnRotDragEnd != null)
				OnRotDragEnd(fingerPos);
			break;
		}

        // The flag is cleared only after dispatch, so the pan and rotate end handlers still see
        // the drag as active.
        isDragging = false;
		}
		catch(System.Exception e)
		{
			Debug.LogException(e);
		}
    }
	
	void OnPinchBegin(Vector2 fingerPos1, Vector2 fingerPos2)
	{
		if(!this.gameObject.activeSelf)
			return;
		// pinchBegin gates Move and End, so pinches outside the "zone" camera have no effect. A
		// pending snap tween is cancelled so it does not fight the new pinch.
		if(SceneManager.CurrentScene && SceneManager.CurrentScene.CurCamera == "zone")
		{
			pinchBegin = true;
			if(inertialScaler != null)
			{
				inertialScaler.Dispose();
				inertialScaler = null;
			}
		}
	}

	void OnPinchMove(Vector2 fingerPos1, Vector2 fingerPos2, float delta)
	{
        if(pinchBegin)
        {
			// A negative delta widens the view, and a positive delta narrows it. The limit is
			// checked before each step, so the value can overshoot: at 77.5 with delta -40 the
			// view becomes 79.5, and OnPinchEnd pulls it back.
			if(-delta > 0 && this.ControledCamera.fieldOfView < MaxView)
			{
				this.ControledCamera.fieldOfView -= delta / 20f;
			}
			else if(-delta < 0 && this.ControledCamera.fieldOfView > MinView)
			{
				this.ControledCamera.fieldOfView -= delta / 20f;
			}

        }
	}

	void OnPinchEnd(Vector2 fingerPos1, Vector2 fingerPos2)
	{
        if (!pinchBegin)
            return;
        pinchBegin = false;

		int targetValue = 0;
		// Above 75 the view snaps to 75, below 56 it snaps to 56, and between those it stays as
		// is. The snap lerps from the release value over 0.2 s.
		if(ControledCamera.fieldOfView >  75f)
			targetValue = MaxView-3;// 75
		else if(ControledCamera.fieldOfView < 56f)
			targetValue = MinView+3;// 56
		if(targetValue != 0)
		{
			float curView = this.ControledCamera.fieldOfView;
			Action<iTween, object> action = (itw, val) =>
			{
				float percent = (float)val;
				ControledCamera.fieldOfView = Mathf.Lerp(curView, targetValue, percent);
			};
            inertialScaler = iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", 1, "time", 0.2f, "onupdate", action));
		}
	}
	#region aboutcamera
	#region setting

	public void Reset()
	{
		if(inertialMover)
		{
			inertialMover.Dispose();
			inertialMover = null;
		}
		// Besides cancelling the glide, Reset reparents the rig under the Main instance.
		transform.parent = Main.instance.transform;
	}
	public Camera ControledCamera
	{
		get
		{
			// The camera is resolved lazily from the first child's camera component and cached.
			// The culling mask is captured at that first resolve.
			if(controledCamera)
				return controledCamera;
			
			Transform cam = transform.GetChild(0);
			if(cam)
			{
				controledCamera = cam.camera;
				oldCullingMask = controledCamera.cullingMask;
			}
			else
			{
				Main.LogError("no camera under camera control!");
			}
			return controledCamera;
		}
	}

	public void SetFieldOfView(float fValue)
	{
		ControledCamera.fieldOfView = fValue;
	}


	#endregion
	
	#region pan
	void PanTap(Vector2 fingerPos)
	{
		if(isDragging)
			return;
		RaycastHit hit;
		
		// This tap path uses the same raycast as OnTap but does not check whether the object is
		// active.
		Ray ray = controledCamera.ScreenPointToRay(fingerPos);
		if(Physics.Raycast(ray, out hit,1000))
		{
			if(onTap != null)
				onTap(hit.collider.gameObject);
		}
	}

	/// <summary>
	/// This is the last pan step in world space. PanDragEnd uses it to size the glide and then
	/// zeroes it.
	/// </summary>
	Vector3 lastDelta3D = Vector3.zero;

	void PanDragMove(Vector2 fingerPos, Vector2 delta)
	{
		if(rollback)
			return;


		Scene theScene = SceneManager.CurrentScene;
		if (theScene == null)
			return;

		Vector3 offset;
		// Leaving the border rolls the rig back instead of moving it. Otherwise each axis is
		// clamped to ±40, scaled by dragSpeed and turned into the border's orientation. For
		// example, delta (60, -10) with speed 0.05 becomes (2, -0.5, 0) before rotation.
		// Subtracting the step makes the scene follow the finger.
		if(!theScene.CheckBorder(this, out offset))
		{
			Rollback();
		}
		else
		{
			lastDelta3D.y = Mathf.Clamp(delta.y, -40, 40) * dragSpeed.y;
			lastDelta3D.x = Mathf.Clamp(delta.x, -40, 40) * dragSpeed.x;
			lastDelta3D.z = 0;
			lastDelta3D = SceneManager.CurrentScene.Border.transform.TransformDirection(lastDelta3D);
			transform.position  -= lastDelta3D;
		}

	}

	void PanDragBegin(Vector2 fingerPos, Vector2 startPos)
	{
		if(rollback)
			return;

	}

	void PanDragEnd(Vector2 fingerPos)
	{
		if(rollback)
			return;


		Scene theScene = SceneManager.CurrentScene;
		if (theScene == null)
			return;

		Vector3 offset;
		if(!theScene.CheckBorder(this, out offset))
			Rollback();
		else if(lastDelta3D.x != 0 || lastDelta3D.z != 0)
		{
			Action<iTween, object> onProcess = (itw, obj) =>
			{
				if(!theScene.CheckBorder(this, out offset))
				{
					Main.LogWarning("out of box on moving on......");
					Rollback();
					inertialMover.Dispose();
				}
			};
			inertialMover = iTween.MoveTo(gameObject, iTween.Hash("position", transform.position - lastDelta3D * 3,
			                                                      "islocal", false, "time", 0.5f, "onupdate", onProcess, 
			                                                      "easetype", iTween.EaseType.easeOutSine));
			lastDelta3D = Vector3.zero;
		}
	}

	void Rollback()
	{
		if(SceneManager.CurrentScene == null)
			return;
		if(SceneManager.CurrentScene.Border == null)
			return;

		// The rollback moves 3 units toward the border's centre on the horizontal plane.
		// dragSpeed.y gates z and dragSpeed.x gates x. For example, with the border at (10,0,0)
		// and the rig at (0,5,4), the rig moves by about (2.79, 0, -1.11) over 0.3 s.
		Vector3 direction = SceneManager.CurrentScene.Border.transform.position - transform.position;
		direction.y = 0;

		if(dragSpeed.y <= 0)
			direction.z = 0;
		if(dragSpeed.x <= 0)
			direction.x = 0;

		Action<iTween, object> onComplete = (itw, obj) =>
		{
			rollback = false;
		};
		rollback = true;
		iTween.MoveTo(gameObject, iTween.Hash("position",transform.position + direction.normalized * 3,
		                                      "islocal", false, "time", 0.3f, "oncomplete",onComplete,
		                                      "easetype", iTween.EaseType.easeOutSine));
	}

	public void LookAt(Vector3 target)
	{
		// The rig keeps its height and centres on the target's x and z, and the current scene then
		// corrects the rig through FixCameraController.
		transform.position = new Vector3(target.x, transform.position.y, target.z);
		Scene scene = SceneManager.instance.Current;
		if(scene != null)
			scene.FixCameraController(this);
	}
	#endregion
	public static void InterruptActions()
	{
		// The stop includes children, so child-camera tweens also end. Any camera fade object is
		// destroyed as well.
		CameraControl camCtrl = Main.instance ? Main.instance.CameraCtrl : null;
		if(camCtrl != null)
		{
			iTween.Stop(camCtrl.gameObject, true);
		}
		StopFade();
	}
	public static void StopFade()
	{
		if(iTween.CameraFade)
			GameObject.Destroy(iTween.CameraFade);
	}

	#region rot
	public CameraControl Target
	{
		get
		{
			return target;
		}
	}

	public void AlignTo(CameraControl target)
	{
		// Copies the target's parent, local pose, field of view and child camera pose, and sets
		// dragSpeed to 0.05. It then deactivates the target and activates this rig. In pan mode,
		// yaw and roll come from the border. With no border the method returns before Target is
		// recorded.
		if(this == target)
			return;
		if(inertialMover)
		{
			inertialMover.Dispose();
			inertialMover = null;
		}

		transform.parent = target.transform.parent;
		transform.localPosition = target.transform.localPosition;
		transform.localRotation = target.transform.localRotation;
		dragSpeed = new Vector2(0.05f, 0.05f);

		ControledCamera.fieldOfView = target.ControledCamera.fieldOfView;

		ControledCamera.transform.localPosition = target.ControledCamera.transform.localPosition;
		ControledCamera.transform.localEulerAngles = target.ControledCamera.transform.localEulerAngles;


		target.gameObject.SetActive(false);
		gameObject.SetActive(true);

		if(cameraType == CamType.CAM_Pan)
		{
			float originX = transform.eulerAngles.x;
			Collider border = SceneManager.CurrentScene.Border;
			if(border == null)
				return;
			transform.eulerAngles = new Vector3(originX, border.transform.eulerAngles.y, border.transform.eulerAngles.z);
		}
		this.target = target;
	}

	public int CameraMask
	{
		get
		{
			if(ControledCamera != null)
				return ControledCamera.cullingMask;
			return 0;
		}
		set
		{
			if(ControledCamera != null)
				ControledCamera.cullingMask = value;
		}
	}
	#endregion
	#endregion

}
