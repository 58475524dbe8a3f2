using System.Collections;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// A character of the menu: it keeps crossing between the two personage markers, raising
/// OnDestinationComplete at each end and heading back; unlike a symbol it is never hidden.
/// </summary>
public class PersonageBase : AnimSymbolBase
{
    public UnityEvent OnDestinationComplete = new UnityEvent();

    /// <summary>
    /// Hides AnimSymbolBase's crossing for the characters' calls: this one starts at leftPos and goes
    /// back and forth between leftPos and rightPos for as long as the character lives.
    /// </summary>
    protected new void moveToRight(GameObject personage, Vector3 leftPos, Vector3 rightPos)
    {
        StartCoroutine(MoveBackAndForth(personage, leftPos, rightPos));
    }

    /// <summary>
    /// Steps by speedDefault units per second towards the current end while isMoving is set, facing
    /// that way when needRotate is set, as AnimSymbolBase's crossings do.
    /// </summary>
    IEnumerator MoveBackAndForth(GameObject personage, Vector3 leftPos, Vector3 rightPos)
    {
        isMoving = true;
        personage.transform.position = leftPos;
        bool toRight = true;
        while (true)
        {
            if (needRotate)
            {
                cangeRotation(toRight ? 180f : 0f);
            }
            Vector3 endPos = toRight ? rightPos : leftPos;
            float direction = toRight ? 1f : -1f;
            while ((endPos.x - personage.transform.position.x) * direction > 0)
            {
                if (isMoving)
                {
                    Vector3 pos = personage.transform.position;
                    personage.transform.position = new Vector3(pos.x + direction * Time.deltaTime * speedDefault, pos.y, pos.z);
                }
                yield return new WaitForEndOfFrame();
            }
            personage.transform.position = endPos;
            toRight = !toRight;
            OnDestinationComplete.Invoke();
        }
    }
}
