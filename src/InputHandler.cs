/*
 * The pointer (mouse button 0, a touch on a phone) read from Input: held, released, position, a
 * double tap (two presses within DoubleTapTime real seconds) and the current swipe, which starts
 * where the pointer went down.
 */
using UnityEngine;

public enum SwipeDirection
{
    LEFT,
    RIGHT,
    UP,
    DOWN
}

public static class InputHandler
{
    private const float DoubleTapTime = 0.3f;
    private static float lastTapTime = -1f;

    public static bool InputHeld
    {
        get
        {
            if (Input.GetMouseButtonDown(0))
                Swipe.start = Input.mousePosition;
            return Input.GetMouseButton(0);
        }
    }

    public static bool InputUp
    {
        get { return Input.GetMouseButtonUp(0); }
    }

    public static Vector3 InputPos
    {
        get { return Input.mousePosition; }
    }

    // Read once a frame (TonicButton); a third quick tap starts a new pair.
    public static bool InputDoubleTap
    {
        get
        {
            if (!Input.GetMouseButtonDown(0))
                return false;
            bool doubleTap = Time.unscaledTime - lastTapTime < DoubleTapTime;
            lastTapTime = doubleTap ? -1f : Time.unscaledTime;
            return doubleTap;
        }
    }

    public static class Swipe
    {
        public static Vector3 start;
        public static Vector3 end;
        public static SwipeDirection direction;

        public static float Length()
        {
            return (end - start).magnitude;
        }

        public static void calcDir()
        {
            Vector3 move = end - start;
            if (Mathf.Abs(move.x) > Mathf.Abs(move.y))
                direction = move.x < 0 ? SwipeDirection.LEFT : SwipeDirection.RIGHT;
            else
                direction = move.y < 0 ? SwipeDirection.DOWN : SwipeDirection.UP;
        }
    }
}
