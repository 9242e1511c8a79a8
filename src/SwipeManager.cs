/*
 * Turns pointer events on its object into game input: a drag becomes a swipe direction and a click
 * becomes a tap. The drag's start and end positions give a vector that FindSwipeDirection
 * classifies. It then raises the left/right event during level selection or the up event during
 * gameplay. A click that is not a drag plays the click sound, then raises OnTapDetect when the
 * theme is unlocked or calls OnTryToUnlockTheme when it is locked.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
public class SwipeManager : EventTrigger
{

    /// <summary>
    /// Measured in screen pixels between drag start and end; shorter drags give Swipe.None and
    /// raise no event.
    /// </summary>
    public float minSwipeLength = 20f;
    private int requiredDunks;

    private Vector2 firstPressPos;
    private Vector2 secondPressPos;
    private Vector2 currentSwipe;

    private Vector2 firstClickPos;
    private Vector2 secondClickPos;

    /// <summary>
    /// Static, so it holds the last classified direction for every instance.
    /// </summary>
    public static Swipe swipeDirection;

    private bool isDrag;

    public delegate void LeftRightSwipeDetect(Swipe direction);
    public delegate void UpSwipeDetect();
    public delegate void TapDetect();

    public static TapDetect onUnlockTheme;
    public static TapDetect OnTryToUnlockTheme;
    public static event LeftRightSwipeDetect OnLeftRightSwipeDetect;
    public static event TapDetect OnTapDetect;

    public static event UpSwipeDetect OnUpSwipeDetect;
    public override void OnBeginDrag(PointerEventData data)
    {
        isDrag = true;
        firstPressPos = new Vector2(data.position.x, data.position.y);
    }

    public override void OnEndDrag(PointerEventData data)
    {
        isDrag = false;
        secondPressPos = new Vector2(data.position.x, data.position.y);

        currentSwipe = new Vector2(secondPressPos.x - firstPressPos.x, secondPressPos.y - firstPressPos.y);
        FindSwipeDirection();
    }

    public override void OnPointerClick(PointerEventData data)
    {
        SoundManager.instance.PlaySoundOnButtonClick();
        // isDrag is true between drag start and end, so a click raised while dragging does not
        // count as a tap.
        if (!isDrag && !Constants.isThemeLocked)
        {
            StartCameraZooming();

        }
        else if (!isDrag)
        {
            OnTryToUnlockTheme();
        }
    }

    public void StartCameraZooming()
    {

        if (OnTapDetect != null)
        {
            OnTapDetect();
        }

    }



    void FindSwipeDirection()
    {

        // For example, a drag from (100, 0) to (160, 20) gives (60, 20), about 63 long and above
        // the 20 minimum. Normalized to about (0.95, 0.32), it counts as Right.
        if (currentSwipe.magnitude < minSwipeLength)
        {
            swipeDirection = Swipe.None;
            return;
        }
        // Once normalized, a swipe counts as vertical when |x| < 0.5, within about 30 degrees of
        // the axis, and the same for horizontal. Diagonals in between give no direction.
        currentSwipe.Normalize();
        swipeDirection = Swipe.None;
        if (currentSwipe.y > 0 && currentSwipe.x > -0.5f && currentSwipe.x < 0.5f)
        {
            swipeDirection = Swipe.Up;
        }
        else if (currentSwipe.y < 0 && currentSwipe.x > -0.5f && currentSwipe.x < 0.5f)
        {
            swipeDirection = Swipe.Down;
        }
        else if (currentSwipe.x < 0 && currentSwipe.y > -0.5f && currentSwipe.y < 0.5f)
        {
            swipeDirection = Swipe.Left;
        }
        else if (currentSwipe.x > 0 && currentSwipe.y > -0.5f && currentSwipe.y < 0.5f)
        {
            swipeDirection = Swipe.Right;
        }
        // Directions are raised only in the state that uses them, so an up swipe in level
        // selection or a sideways swipe in gameplay is dropped.
        if (GameManager.GetInstance().CurState == GameState.LevelSelection)
        {
            if (swipeDirection == Swipe.Left || swipeDirection == Swipe.Right)
            {
                if (OnLeftRightSwipeDetect != null)
                {
                    OnLeftRightSwipeDetect(swipeDirection);
                }
            }
        }
        else if (GameManager.GetInstance().CurState == GameState.GamePlay)
        {
            //for Dunk Shot
            if (swipeDirection == Swipe.Up)
            {
                if (OnUpSwipeDetect != null)
                {
                    OnUpSwipeDetect();
                }
            }
        }
    }
}
