/*
 * A floating text label that is placed over a world-space target in UI space, tweened upward, and
 * destroyed after MAX_TIME seconds of real time. The creator sets target_ and then calls
 * Initialize, which records the start time that Update measures against.
 */
using UnityEngine;

/// <summary>
/// 模型头顶飘字
/// </summary>
[AddComponentMenu("Game/Unit Bubble")]
public class CUnitBubble : MonoBehaviour 
{
	public static float MAX_TIME			= 1.0f;
	public static float FROM_HEIGHT_OFFSET  = 80;
	public static float TO_HEIGHT_OFFSET	= 130;

	public Transform target_;
	public UILabel bubbleLabel_;

	Camera mGameCam;
	Camera mUICam;
    Vector3 mPos;
	bool mVisible = true;
    private float ftime;

    void Update()
    {
        // The check uses realtimeSinceStartup, so the lifetime runs on even when the game's time
        // scale is paused or slowed.
        if (Time.realtimeSinceStartup - ftime > MAX_TIME)
        {
            GameObject.Destroy(this.gameObject);
        }
    }

	/// <summary>
	/// 初始化
	/// </summary>
	/// <param name="strText"></param>
	public void Initialize(string strText,UIFont uiFont)
	{

        ftime = Time.realtimeSinceStartup;
		// Without a target or a label the bubble cannot be placed, so the object removes itself at
		// once.
		if(target_ == null || bubbleLabel_ == null)
		{
			GameObject.Destroy(this.gameObject);
			return;
		}

        bubbleLabel_.text = strText;
        bubbleLabel_.font = uiFont;

		mGameCam = NGUITools.FindCameraForLayer(target_.gameObject.layer);
		mUICam = NGUITools.FindCameraForLayer(gameObject.layer);

		mPos = mGameCam.WorldToViewportPoint(target_.position);
		// The target counts as visible only if it is in front of the game camera (z > 0) and
		// strictly inside the 0..1 viewport on both axes.
		bool isVisible = (mPos.z > 0f) && (mPos.x > 0f) && (mPos.x < 1f) && (mPos.y > 0f) && (mPos.y < 1f);

		// mVisible is never changed from true, so an off-screen target destroys the bubble.
		// Destroy takes effect at the end of the frame, so the positioning below still runs.
		if (mVisible != isVisible)
		{
			GameObject.Destroy(this.gameObject);
		}

		if (mVisible)
		{
			// The game camera's viewport point is mapped through the UI camera into UI world
			// space, and z is flattened onto the UI plane.
			mPos = mUICam.ViewportToWorldPoint(mPos);
			mPos.z = 0f;

			transform.position = mPos;



			// A TweenPosition must be on the same object. The tween starts 80 units above the
			// placed local position and ends 130 units above that start, so a label at y=0 moves
			// from 80 to 210.
			TweenPosition twPos = GetComponent<TweenPosition>();
			twPos.from = transform.localPosition;
            twPos.from.y += FROM_HEIGHT_OFFSET;

			twPos.to = twPos.from;
            twPos.to.y += TO_HEIGHT_OFFSET;
		}
	}
}
