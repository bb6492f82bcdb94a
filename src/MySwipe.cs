using UnityEngine;

/// <summary>
/// Turns the engine's touches into the game's gesture events. Each gesture event gets
/// { fingerId, position }, the position a Vector2 in screen pixels. A touch that ends after a
/// mainly horizontal move longer than minSwipeDistance also raises MySwipeLeft or MySwipeRight.
/// </summary>
public class MySwipe : MonoBehaviour
{
    public delegate void GestureDelegate(object[] list);
    public static event GestureDelegate GestureTouchBegin;
    public static event GestureDelegate GestureTouchMove;
    public static event GestureDelegate GestureTouchEnd;

    public delegate void SwipeDelegate();
    public static event SwipeDelegate MySwipeLeft;
    public static event SwipeDelegate MySwipeRight;

    public float minSwipeDistance = 100;

    Vector2 startPosition;

    void Update()
    {
        for (int i = 0; i < Input.touchCount; i++)
        {
            Touch touch = Input.GetTouch(i);
            object[] list = new object[] { touch.fingerId, touch.position };

            if (touch.phase == TouchPhase.Began)
            {
                startPosition = touch.position;
                if (GestureTouchBegin != null) GestureTouchBegin(list);
            }
            else if (touch.phase == TouchPhase.Moved)
            {
                if (GestureTouchMove != null) GestureTouchMove(list);
            }
            else if (touch.phase == TouchPhase.Ended)
            {
                if (GestureTouchEnd != null) GestureTouchEnd(list);

                float moveX = touch.position.x - startPosition.x;
                float moveY = touch.position.y - startPosition.y;
                if (Mathf.Abs(moveX) > minSwipeDistance && Mathf.Abs(moveX) > Mathf.Abs(moveY))
                {
                    // The finger moving left brings in the page on the right.
                    if (moveX < 0)
                    {
                        if (MySwipeLeft != null) MySwipeLeft();
                    }
                    else
                    {
                        if (MySwipeRight != null) MySwipeRight();
                    }
                }
            }
        }
    }
}
