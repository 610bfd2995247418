/*
 * Sets the NGUI root's manual height once at start, so narrow screens get a taller virtual height
 * while wider screens keep the fixed 1080. The stored size starts at 720 by 1080, so a screen of
 * exactly that size skips the adjustment.
 */
using U3D_Render;
using UnityEngine;


public class CUIWindowManualHeight : MonoBehaviour
{
   


    private const int DEFAULT_SCREEN_HEIGHT = 1080;
    private const int DEFAULT_SCREEN_WIDTH  = 720;
    private const float DEFAULT_SCREEN_RATE = 0.666666f;



    //===========================================================================

    public UIRoot uiRoot_;
    
    private int iScreenHeight_;
    private int iScreenWidth_;

	
    void Start()
    {
        iScreenHeight_ = DEFAULT_SCREEN_HEIGHT;
        iScreenWidth_  = DEFAULT_SCREEN_WIDTH;

        JustScreenManualHeight();
    }


	/// <summary>
	/// 调整窗口的显示位置
	/// </summary>
    private void JustScreenManualHeight()
    {
	    if ( iScreenHeight_ != Screen.height || 
             iScreenWidth_ != Screen.width )
	    {
		    // A ratio below about 2:3 keeps the 720 width and scales the height. For example, 1080
		    // by 2340 gives 0.46, so manualHeight becomes 720 * 2340 / 1080 = 1560.
		    if ((float)Screen.width / (float)Screen.height < DEFAULT_SCREEN_RATE)
		    {
			    uiRoot_.manualHeight = (int)((DEFAULT_SCREEN_WIDTH * Screen.height) / (float)Screen.width);
		    }
		    else
		    {
			    uiRoot_.manualHeight = DEFAULT_SCREEN_HEIGHT;
		    }
		    // The size is remembered so a later call with an unchanged screen does nothing.
		    iScreenHeight_ = Screen.height;
		    iScreenWidth_ = Screen.width;
	    }
    }


}
