/*
 * Moves the object back and forth between minPos and maxPos in local space, easing toward each end
 * and picking a new random speed at every arrival.
 */
using System;
using System.Collections;
using UnityEngine;

public class HoverSpriteAnim : MonoBehaviour
{
    public Vector3 minPos;
    public Vector3 maxPos;
    public Vector3 targetPos;
    public Vector3 startPos;
    private bool isAnimating;
    private float speed = 2.5f;



    public void StartHovering()
    {
        // The flag stops a second call from starting a parallel coroutine.
        if (!isAnimating)
        {
            isAnimating = true;
            StartCoroutine(Hover());
        }

    }

    IEnumerator Hover()
    {
        while (isAnimating)
        {
            // Each frame covers a fraction of the remaining distance: at 10 units away, with
            // deltaTime 0.02 and speed 1, it moves 0.2. Motion slows near the target until it is
            // within 1 unit, then snaps.
            if (Vector3.Distance(transform.localPosition, targetPos) < 1.0)
            {
                transform.localPosition = targetPos;
                // If targetPos matches neither end, the else branch sends the object toward maxPos
                // next.
                if (targetPos == maxPos)
                {
                    startPos = maxPos;
                    targetPos = minPos;

                }
                else
                {
                    startPos = minPos;
                    targetPos = maxPos;
                }
                // The initial speed of 2.5 applies to the first leg only; after that, speed is
                // between 0.5 and 1.
                speed = UnityEngine.Random.Range(0.5f, 1.0f);
            }
            else
                transform.localPosition += (targetPos - transform.localPosition) * Time.deltaTime * speed;
            yield return new WaitForEndOfFrame();
        }
    }


}
