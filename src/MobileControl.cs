/*
 * Turns screen touches into movement, look, button, run, fire and zoom input. Each Update sorts
 * the frame's touches. Touches in the lower-left pad drive an eight-way move axis, a new touch on
 * a button latches its flag, and the rest go to the view, where one finger looks and two fingers
 * pinch to zoom. Results live in static fields that the static getters read. Button and zoom flags
 * persist until the matching unset call, while the axes are rewritten every frame.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using System.Collections;

public class MobileControl : MonoBehaviour
{
	/// <summary>
	/// MIN_MAG_TO_ZOOM is measured in pixels of change in finger spread per frame.
	/// MAX_TIME_TO_DOUBLE_TAP is the number of seconds allowed between two starting taps.
	/// </summary>
	private const float MIN_TOUCH_DELTA_TO_ROT = 0.2f, MIN_MAG_TO_ZOOM = 10, MAX_TIME_TO_DOUBLE_TAP = 0.5f, TIME_TO_CANCEL_ROT = 0.01f;

	/// <summary>
	/// Button flags are set only on a touch's Began frame and cleared only by the unset methods, so
	/// a press stays visible until it is handled.
	/// </summary>
	private static bool jump, barricade, antidote, grenade, melee, reload, switchWeapon, pause, purchase,
		doubleTapControlPad, doubleTapView, zoom;
	/// <summary>
	/// horizontal and vertical are only ever -1, 0 or 1. rotX and rotY hold the view finger's raw
	/// pixel delta for this frame.
	/// </summary>
	private static float horizontal, vertical, rotX, rotY;

	private bool doubleTapControlPadAvailable, doubleTapViewAvailable;
	/// <summary>
	/// A value of -1 marks that no finger is tracked. noInputRadius is the pad's dead zone in
	/// pixels.
	/// </summary>
	private int viewTouchID = -1, controlTouchID = -1, noInputRadius;
	private Vector2 controlPadHalfExtents;
	private RectTransform controlPadRect, jumpRect, barricadeRect, antidoteRect, grenadeRect, meleeRect, reloadRect, switchWeaponRect, pauseRect, purchaseRect;

	void Awake()
	{
		controlPadRect = transform.Find("ControlPad").GetComponent<RectTransform>();
		jumpRect = transform.Find("JumpHolder/Jump").GetComponent<RectTransform>();
		barricadeRect = transform.Find("Buttons/Barricade").GetComponent<RectTransform>();
		antidoteRect = transform.Find("Buttons/Antidote").GetComponent<RectTransform>();
		grenadeRect = transform.Find("Buttons/Grenade").GetComponent<RectTransform>();
		meleeRect = transform.Find("Buttons/Melee").GetComponent<RectTransform>();
		reloadRect = transform.Find("Buttons/Reload").GetComponent<RectTransform>();
		switchWeaponRect = transform.Find("Buttons/SwitchWeapon").GetComponent<RectTransform>();
		pauseRect = transform.Find("PauseHolder/Pause").GetComponent<RectTransform>();
		purchaseRect = GameObject.Find("Canvas/GameRuntimeUI/Cost/CostButton").GetComponent<RectTransform>();
		// The cast applies to the width before the division, so a 275-pixel pad gives 30 rather
		// than 30.56.
		noInputRadius = (int)controlPadRect.rect.width / 9;
		// The pad is treated as the rectangle from the screen origin to twice these extents, with
		// its centre at the extents themselves.
		controlPadHalfExtents = new Vector2(controlPadRect.rect.width / 2, controlPadRect.rect.height / 2);
	}

	void Update()
	{
		ArrayList controlTouches = new ArrayList();
		ArrayList viewTouches = new ArrayList();
		// A finger that ends or is cancelled releases its stored id before routing, so movement, run,
		// look or fire stops.
		for (int i = 0; i < Input.touchCount; i++)
		{
			// Check ending with if view touch
			if (Input.GetTouch(i).phase == TouchPhase.Ended || Input.GetTouch(i).phase == TouchPhase.Canceled)
			{
				if (Input.GetTouch(i).fingerId == viewTouchID) {
					cancelRotView();
					viewTouchID = -1;
					if (doubleTapView)
					{
						doubleTapViewAvailable = false;
						doubleTapView = false;
					}
				}
			}
			// Check ending with if controlpad touch
			if (Input.GetTouch(i).phase == TouchPhase.Ended || Input.GetTouch(i).phase == TouchPhase.Canceled)
			{
				if (Input.GetTouch(i).fingerId == controlTouchID) {
					cancelTrans();
					controlTouchID = -1;
					doubleTapControlPad = false;
				}
			}
			Vector2 pos = Input.GetTouch(i).position;
			// The pad area is tested first, and the chain of else-ifs gives each touch to one
			// target only. A finger still resting on a button after its Began frame fails the
			// phase test and falls through to the view list.
			if (pos.x < controlPadHalfExtents.x * 2 && pos.y < controlPadHalfExtents.y * 2) // Touch in Control Pad range
			{
				controlTouches.Add(Input.GetTouch(i));
			}
			else if (rectTransformContains(jumpRect, pos) && Input.GetTouch(i).phase == TouchPhase.Began)
			{
				jump = true;
			}
			else if (rectTransformContains(barricadeRect, pos) && Input.GetTouch(i).phase == TouchPhase.Began)
			{
				barricade = true;
			}
			else if (rectTransformContains(antidoteRect, pos) && Input.GetTouch(i).phase == TouchPhase.Began)
			{
				antidote = true;
			}
			else if (rectTransformContains(grenadeRect, pos) && Input.GetTouch(i).phase == TouchPhase.Began)
			{
				grenade = true;
			}
			else if (rectTransformContains(meleeRect, pos) && Input.GetTouch(i).phase == TouchPhase.Began)
			{
				melee = true;
			}
			else if (rectTransformContains(reloadRect, pos) && Input.GetTouch(i).phase == TouchPhase.Began)
			{
				reload = true;
			}
			else if (rectTransformContains(switchWeaponRect, pos) && Input.GetTouch(i).phase == TouchPhase.Began)
			{
				switchWeapon = true;
			}
			else if (rectTransformContains(pauseRect, pos) && Input.GetTouch(i).phase == TouchPhase.Began)
			{
				pause = true;
			}
			else if (rectTransformContains(purchaseRect, pos) && Input.GetTouch(i).phase == TouchPhase.Began)
			{
				purchase = true;
			}
			else
			{
				viewTouches.Add(Input.GetTouch(i));
			}
		}
		// Only the first pad touch steers. With no pad touch, movement is zeroed.
		if (controlTouches.Count > 0)
		{
			handleControlPadTouch((Touch)controlTouches[0]);
		}
		else
		{
			cancelTrans();
		}
		// Two or more view touches are read as a pinch using the first two.
		if (viewTouches.Count > 1)
		{
			handleMultipleViewTouches(viewTouches);
		}
		else if (viewTouches.Count == 1)
		{
			handleSingleViewTouch((Touch)viewTouches[0]);
		}
		else
		{
			cancelRotView();
		}
	}

	private void handleControlPadTouch(Touch touch)
	{
		float dist = Vector2.Distance(controlPadHalfExtents, touch.position);
		// Check if touch is beginning of touch, in range to reset if player has double tapped
		if (touch.phase == TouchPhase.Began)
		{
			controlTouchID = touch.fingerId;
			// Restarting the timer lets a second Began within MAX_TIME_TO_DOUBLE_TAP find the flag
			// still true. Taps at 0 s and 0.3 s set run, but taps at 0 s and 0.6 s do not, because
			// the reset ran at 0.5 s.
			CancelInvoke("resetDoubleTapControlPadAvailable");
			if (doubleTapControlPadAvailable)
			{
				doubleTapControlPad = true;
			}
			doubleTapControlPadAvailable = true;
			Invoke("resetDoubleTapControlPadAvailable", MAX_TIME_TO_DOUBLE_TAP);
		}
		// Check if ControlPad touch
		if (controlTouchID == touch.fingerId)
		{
			// Each axis snaps to ±1 only when its own offset passes the dead zone. With radius 30
			// and centre (135,135), a touch at (200,150) gives horizontal 1 and vertical 0.
			if (dist > noInputRadius)
			{ // Touch Outside No Input Radius
				Vector2 deltaFromCenter = touch.position - controlPadHalfExtents;
				if (Mathf.Abs(deltaFromCenter.x) > noInputRadius)
				{
					horizontal = deltaFromCenter.x < 0 ? -1 : 1;
				}
				else
				{
					horizontal = 0;
				}
				if (Mathf.Abs(deltaFromCenter.y) > noInputRadius)
				{
					vertical = deltaFromCenter.y < 0 ? -1 : 1;
				}
				else
				{
					vertical = 0;
				}
			}
			else
			{
				cancelTrans();
			}
			// Check if touch ended, reset position of player character
			if (touch.phase == TouchPhase.Ended)
			{
				cancelTrans();
			}
		}
		// Check if touch has ended, reset double tap
		if (touch.phase == TouchPhase.Ended)
		{
			doubleTapControlPad = false;
		}
	}

	private void handleSingleViewTouch(Touch touch)
	{
		// Check if touch has began, reset if player has double tapped
		if (touch.phase == TouchPhase.Began)
		{
			viewTouchID = touch.fingerId;
			CancelInvoke("resetDoubleTapViewAvailable");
			if (doubleTapViewAvailable)
			{
				doubleTapView = true;
			}
			doubleTapViewAvailable = true;
			Invoke("resetDoubleTapViewAvailable", MAX_TIME_TO_DOUBLE_TAP);
		}
		else if (touch.fingerId == viewTouchID)
		{
			// Rotation comes only from a Moved phase on the tracked finger. A stationary finger
			// zeroes it, and the Began frame does not set it.
			if (touch.phase == TouchPhase.Moved)
			{
				Vector2 v = touch.deltaPosition;
				rotX = v.x;
				rotY = v.y;
			}
			else if (!(touch.phase == TouchPhase.Moved))
			{
				cancelRotView();
			}
		}
		// Ending a touch that fired also closes the double-tap window, so a quick third tap does
		// not fire again.
		if (touch.phase == TouchPhase.Ended)
		{
			if (doubleTapView)
			{
				doubleTapViewAvailable = false;
				doubleTapView = false;
			}
		}
	}

	private void handleMultipleViewTouches(ArrayList touches)
	{
		cancelRotView();
		Touch t1 = (Touch)touches[0], t2 = (Touch)touches[1];
		Vector2 t1PrevPos = t1.position - t1.deltaPosition, t2PrevPos = t2.position - t2.deltaPosition;
		// deltaMagnitudeDiff is the previous spread minus the current one. Spreads of 200 then 215
		// give -15, which passes -10, so zoom turns on. A change within 10 pixels either way
		// leaves zoom as it was.
		float oldTouchDistance = (t1PrevPos - t2PrevPos).magnitude, touchDistance = (t1.position - t2.position).magnitude, deltaMagnitudeDiff = oldTouchDistance - touchDistance;
		if (deltaMagnitudeDiff > MIN_MAG_TO_ZOOM)
		{
			zoom = false;
		}
		else if (deltaMagnitudeDiff < -MIN_MAG_TO_ZOOM)
		{
			zoom = true;
		}
	}

	/// <summary>
	/// Builds a rect of rt's width and height centred on its transform position, then tests the
	/// touch point against it.
	/// </summary>
	private bool rectTransformContains(RectTransform rt, Vector2 p)
	{
		Rect r = new Rect(rt.transform.position.x - rt.rect.width / 2, rt.transform.position.y - rt.rect.height / 2, rt.rect.width, rt.rect.height);
		return r.Contains(p);
	}

	private void cancelTrans()
	{
		horizontal = 0;
		vertical = 0;
	}
	private void cancelRotView()
	{
		rotX = 0;
		rotY = 0;
	}
	private void resetDoubleTapControlPadAvailable() {
		doubleTapControlPadAvailable = false;
	}
	private void resetDoubleTapViewAvailable() {
		doubleTapViewAvailable = false;
	}

    /// <summary>
    /// Any name other than "Horizontal" returns vertical. Likewise, getRotAxis returns rotY for any
    /// name but "X", and getButtonInput returns purchase for unrecognised names.
    /// </summary>
    public static float getTransAxis(string name)
    {
        if (name == "Horizontal")
        {
            return horizontal;
        }
        else
        {
            return vertical;
        }
    }
    public static float getRotAxis(string name)
    {
        if (name == "X")
        {
            return rotX;
        }
        else
        {
            return rotY;
        }
    }

    public static bool getButtonInput(string name)
    {
        if (name == "Jump")
        {
            return jump;
        }
        else if (name == "Barricade")
        {
            return barricade;
        }
        else if (name == "Antidote")
        {
            return antidote;
        }
        else if (name == "Grenade")
        {
            return grenade;
        }
        else if (name == "Melee")
        {
            return melee;
        }
        else if (name == "Reload")
        {
            return reload;
        }
        else if (name == "SwitchWeapon")
        {
            return switchWeapon;
        }
        else if (name == "Pause")
        {
            return pause;
        }
        else
        {
            return purchase;
        }
    }

    /// <summary>
    /// Run and fire stay true while the double-tapping finger is held and clear when it ends.
    /// </summary>
    public static bool getRun() {
        return doubleTapControlPad;
    }

    public static bool getFire() {
        return doubleTapView;
    }

    public static bool getZoom() {
        return zoom;
    }

    /// <summary>
    /// Consumers clear a latched flag here after acting on it; otherwise the same press is seen
    /// again every frame.
    /// </summary>
    public static void unsetJump() {
		jump = false;
	}
    
	public static void unsetBarricade() {
		barricade = false;
	}

	public static void unsetAntidote() {
		antidote = false;
	}

	public static void unsetGrenade() {
		grenade = false;
	}
    
	public static void unsetMelee() {
		melee = false;
	}

	public static void unsetReload() {
		reload = false;
	}

	public static void unsetSwitchWeapon() {
		switchWeapon = false;
	}

	public static void unsetPause() {
		pause = false;
	}

	public static void unsetPurchase() {
		purchase = false;
	}

	public static void unsetZoom() {
		zoom = false;
	}
}
