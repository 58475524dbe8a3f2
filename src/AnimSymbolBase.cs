/*
 * Moves a game object sideways across the screen between two points with a coroutine. It can turn
 * the object to face the way it travels, and it hides the parent object when the move ends. The
 * public moveToRight and moveToLeft read their end points from the Menu found in Start, so Start
 * must run before either is called. Subclasses call the same coroutines through the protected
 * overloads. While a move runs they can change speedDefault and isMoving to change its pace or
 * hold it still, and they switch the Spine animation with setSkeletonAnimation.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AnimSymbolBase : MonoBehaviour
{
    public enum TYPE_SYMBOL
    {
        UNKNOWN = 0,
        LETTER = 1,
        NUMBER = 2,
        SHAPE = 3
    }

    [SerializeField]
    protected SkeletonAnimation animation = null;
    [SerializeField]
    protected bool needRotate;
    [SerializeField]
    protected float speedDefault = 2f;
    [SerializeField]
    public TYPE_SYMBOL type = TYPE_SYMBOL.UNKNOWN;

    protected Menu menu;

    /// <summary>
    /// The move coroutines read this every frame. While it is false the object keeps its position
    /// but the coroutine keeps waiting, so clearing it pauses a move and setting it resumes the
    /// move.
    /// </summary>
    protected bool isMoving;

    public bool IsMoving
    {
        get
        {
            return isMoving;
        }
    }

    // Use this for initialization
    public void Start()
    {
        menu = FindObjectOfType<Menu>();
    }

    // Update is called once per frame
    public void Update()
    {
    }

    public void moveToRight()
    {
        moveToRight(transform.parent.gameObject, menu.LeftSymbolPosition.transform.position, menu.RightSymbolPosition.transform.position);
    }

    public void moveToLeft()
    {
        moveToLeft(transform.parent.gameObject, menu.RightSymbolPosition.transform.position, menu.LeftSymbolPosition.transform.position);
    }

    protected void setSkeletonAnimation(string name, bool loop, float timeScale = 1)
    {
        // Time scale and loop are set before the name, so they are already in place when the new
        // animation is assigned.
        animation.timeScale = timeScale;
        animation.loop = loop;
        animation.AnimationName = name;
        animation.Update();
    }

    /// <summary>
    /// Searches the controller's clips by exact name and returns the length of the first match, or
    /// 0 when no clip matches.
    /// </summary>
    protected float getLengthAnimationClip(string animationClipName)
    {
        float length = 0;
        var animationClips = animation.skeletonDataAsset.controller.animationClips;
        foreach (AnimationClip clip in animationClips)
        {
            if (clip.name == animationClipName)
            {
                length = clip.length;
                break;
            }
        }

        return length;
    }

    protected void cangeRotation()
    {
        // Adds 180 degrees to the y angle, so each call flips the facing; the overload below sets
        // an absolute angle instead.
        Vector3 newRotation = transform.eulerAngles;
        newRotation.y = transform.eulerAngles.y + 180f;
        transform.eulerAngles = newRotation;
    }

    protected void cangeRotation(float angle)
    {
        Vector3 newRotation = transform.eulerAngles;
        newRotation.y = angle;
        transform.eulerAngles = newRotation;
    }

    protected void moveToRight(GameObject symbol, Vector3 startPos, Vector3 endPos)
    {
        StartCoroutine(MoveToRight(symbol, startPos, endPos));
    }

    protected void moveToLeft(GameObject symbol, Vector3 startPos, Vector3 endPos)
    {
        StartCoroutine(MoveToLeft(symbol, startPos, endPos));
    }

    IEnumerator MoveToRight(GameObject symbol, Vector3 startPos, Vector3 endPos)
    {
        // This runs before the first yield, so the flag is already true when StartCoroutine
        // returns to the caller.
        isMoving = true;
        //меняем направление взгляда
        if (needRotate)
        {
            cangeRotation(180f); //смотрим вправо        
        }

        // The object jumps to the start point first. If its x is already at or past endPos.x, the
        // loop never runs and the object snaps straight to the end.
        symbol.transform.position = startPos;

        while (symbol.transform.position.x < endPos.x)
        {
            if (isMoving)
            {
                var newPos = symbol.transform.position;
                // Each frame the object steps by speed times frame time; for example, speedDefault
                // 2 at 0.02 s per frame moves it 0.04 units. Y and z stay the same.
                newPos = new Vector3(newPos.x + (Time.deltaTime * speedDefault), symbol.transform.position.y, symbol.transform.position.z);
                symbol.transform.position = newPos;
            }
            yield return new WaitForEndOfFrame();
        }
        // The last step usually overshoots, so the position is set exactly to endPos.
        symbol.transform.position = endPos;

        isMoving = false;

        // This hides the parent of this component's object, whichever object was passed in and
        // moved.
        transform.parent.gameObject.SetActive(false);
    }

    IEnumerator MoveToLeft(GameObject symbol, Vector3 startPos, Vector3 endPos)
    {
        isMoving = true;
        //меняем направление взгляда
        if (needRotate)
        {
            cangeRotation(0f); //смотрим влево
        }

        symbol.transform.position = startPos;

        // Mirror of the right-hand loop: x falls each frame until it is no longer greater than
        // endPos.x.
        while (symbol.transform.position.x > endPos.x)
        {
            if (isMoving)
            {
                var newPos = symbol.transform.position;
                newPos = new Vector3(newPos.x - (Time.deltaTime * speedDefault), symbol.transform.position.y, symbol.transform.position.z);
                symbol.transform.position = newPos;
            }
            yield return new WaitForEndOfFrame();
        }
        symbol.transform.position = endPos;

        isMoving = false;

        transform.parent.gameObject.SetActive(false);
    }
}
