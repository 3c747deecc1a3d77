/*
 * Turns a mouse or touch drag into one page turn on LevelPanelController. A press starts tracking,
 * each frame measures the offset from the press point, and once it exceeds 15% of screen width the
 * dominant axis is chosen; horizontal swipes turn the page, vertical ones do nothing. The state
 * stays at ADD until release, so each press turns at most one page.
 */
using UnityEngine;

public class FingerEvent : MonoBehaviour {


	float fingerBeginX = 0;
	float fingerBeginY = 0;
	float fingerCurrentX = 0;
	float fingerCurrentY = 0;
	float fingerSegmentX = 0;
	float fingerSegmentY = 0;
	float fingerActionSensitivity = 0;
	int fingerTouchState;
    /// <summary>
    /// Left at the default 0, which is the idle state.
    /// </summary>
    int FINGER_STATE_NULL;
    int FINGER_STATE_TOUCH = 1;
    int FINGER_STATE_ADD = 2;

    // Use this for initialization
    void Start()
    {
        // On a 1080-pixel-wide screen the threshold is 162 pixels.
        fingerActionSensitivity = Screen.width * 0.15f;
        fingerBeginX = 0;
        fingerBeginY = 0;
        fingerCurrentX = 0;
        fingerCurrentY = 0;
        fingerSegmentX = 0;
        fingerSegmentY = 0;
        fingerTouchState = FINGER_STATE_NULL;
    }
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown(KeyCode.Mouse0)) {
			if (fingerTouchState == FINGER_STATE_NULL) {
				fingerTouchState = FINGER_STATE_TOUCH;
				fingerBeginX = Input.mousePosition.x;
				fingerBeginY = Input.mousePosition.y;
			}
		}

		if (fingerTouchState == FINGER_STATE_TOUCH) {
            fingerCurrentX = Input.mousePosition.x;
            fingerCurrentY = Input.mousePosition.y;
            fingerSegmentX = fingerCurrentX - fingerBeginX;
			fingerSegmentY = fingerCurrentY - fingerBeginY;
		}

        //判定位移距离  
        if (fingerTouchState == FINGER_STATE_TOUCH)
        {
            // Squared lengths avoid a square root: an offset of (170, 20) gives 29300, above 162²
            // = 26244, so it triggers.
            float fingerSegmentXYSquare = fingerSegmentX * fingerSegmentX + fingerSegmentY * fingerSegmentY;
            if (fingerSegmentXYSquare > fingerActionSensitivity * fingerActionSensitivity)
            {
                toAddFingerAction();
            }
        }
        
        // 当触摸结束时，手指状态重置为起点  
        if (Input.GetKeyUp(KeyCode.Mouse0))
        {
            fingerTouchState = FINGER_STATE_NULL;
        }
    }

    void toAddFingerAction()
    {
        fingerTouchState = FINGER_STATE_ADD;

        // A tie in magnitude keeps Y, so an exact diagonal counts as vertical.
        if (Mathf.Abs(fingerSegmentX) > Mathf.Abs(fingerSegmentY))
        {
            fingerSegmentY = 0;
        }
        else
        {
            fingerSegmentX = 0;
        }
        
        if (fingerSegmentX != 0 && fingerSegmentY == 0)
        {
            // A rightward drag moves the pages in the LEFT direction, and a leftward drag RIGHT.
            if (fingerSegmentX > 0)
            {
                LevelPanelController.Instance.MoveToNextPage((int)TEAM_DIRECTION.LEFT);
            }
            else
            {
                LevelPanelController.Instance.MoveToNextPage((int)TEAM_DIRECTION.RIGHT);
            }
        }
    }
}
