/*
 * Moves a UI element horizontally at a constant speed every frame and wraps it to the opposite
 * bound when it passes either edge, so it loops endlessly. Its vertical position stays at the
 * starting y.
 */
using UnityEngine;

public class CloudScroller : MonoBehaviour
{
    [SerializeField]
    private Vector2 minLeftPosition;

    [SerializeField]
    private Vector2 maxRightPosition;

    [SerializeField]
    private float speed;

    private Vector2 startPosition;

    private RectTransform cachedRectTrans;

    private Vector2 currentPosition;

    private void Awake()
    {
        this.cachedRectTrans = GetComponent<RectTransform>();
    }

    // Use this for initialization
    void Start()
    {
        startPosition = this.cachedRectTrans.anchoredPosition;
        // Widen the bounds to contain the starting x so the element does not wrap on its first
        // frame.
        if (startPosition.x > this.maxRightPosition.x)
        {
            this.maxRightPosition.x = startPosition.x;
        }
        if (startPosition.x < this.minLeftPosition.x)
        {
            this.minLeftPosition.x = startPosition.x;
        }
        this.currentPosition = this.startPosition;
    }

    // Update is called once per frame
    void LateUpdate()
    {
        // The position is drawn before the wrap check, so one frame shows the element just past
        // the bound. Example: max 500, x 498, speed 40 and a 0.1 s frame give 502, which is drawn,
        // and then x jumps to the left bound.
        this.currentPosition.x += this.speed * Time.deltaTime;
        this.cachedRectTrans.anchoredPosition = this.currentPosition;
        if (this.currentPosition.x > this.maxRightPosition.x)
        {
            this.currentPosition.x = this.minLeftPosition.x;
        }
        // Catches leftward movement when speed is negative and wraps it to the right bound.
        if (this.currentPosition.x < this.minLeftPosition.x)
        {
            this.currentPosition.x = this.maxRightPosition.x;
        }
    }
}
