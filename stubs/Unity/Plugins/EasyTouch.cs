// Stand-in for the EasyTouch plug-in: the static gesture events src subscribes to, and Raise so the
// start can fire any of them by name. Pinch events are dropped while pinch is disabled.
using UnityEngine;

public class Gesture
{
	public EasyTouch.SwipeDirection swipe;
	public float deltaPinch;
	public int touchCount = 1;
	public Vector2 deltaPosition;
	public Vector2 position;
}

public static class EasyTouch
{
	public enum SwipeDirection { None, Left, Right, Up, Down, UpLeft, UpRight, DownLeft, DownRight, Other }

	public delegate void GestureHandler(Gesture gesture);

	public static event GestureHandler On_TouchStart;
	public static event GestureHandler On_TouchStart2Fingers;
	public static event GestureHandler On_TouchUp2Fingers;
	public static event GestureHandler On_SwipeStart2Fingers;
	public static event GestureHandler On_Swipe2Fingers;
	public static event GestureHandler On_SwipeEnd2Fingers;
	public static event GestureHandler On_PinchIn;
	public static event GestureHandler On_PinchOut;
	public static event GestureHandler On_PinchEnd;

	static bool enablePinch = true;

	public static void SetEnablePinch(bool enable)
	{
		enablePinch = enable;
	}


	public static void SetEnableTwist(bool enable)
	{
	}


	// Raises the event named eventName ("On_PinchIn" or "PinchIn"). False when the name is unknown,
	// the event is a pinch while pinch is disabled, or nobody listens.
	public static bool Raise(string eventName, Gesture g)
	{
		if (eventName.StartsWith("On_"))
			eventName = eventName.Substring(3);
		if (g == null)
			g = new Gesture();
		GestureHandler h;
		switch (eventName) {
		case "TouchStart": h = On_TouchStart; break;
		case "TouchStart2Fingers": h = On_TouchStart2Fingers; break;
		case "TouchUp2Fingers": h = On_TouchUp2Fingers; break;
		case "SwipeStart2Fingers": h = On_SwipeStart2Fingers; break;
		case "Swipe2Fingers": h = On_Swipe2Fingers; break;
		case "SwipeEnd2Fingers": h = On_SwipeEnd2Fingers; break;
		case "PinchIn": h = enablePinch ? On_PinchIn : null; break;
		case "PinchOut": h = enablePinch ? On_PinchOut : null; break;
		case "PinchEnd": h = enablePinch ? On_PinchEnd : null; break;
		default: return false;
		}
		if (h == null)
			return false;
		h(g);
		return true;
	}

	// Clears all subscribers and settings (for tests).
	public static void Reset()
	{
		On_TouchStart = null;
		On_TouchStart2Fingers = null;
		On_TouchUp2Fingers = null;
		On_SwipeStart2Fingers = null;
		On_Swipe2Fingers = null;
		On_SwipeEnd2Fingers = null;
		On_PinchIn = null;
		On_PinchOut = null;
		On_PinchEnd = null;
		enablePinch = true;
	}
}
