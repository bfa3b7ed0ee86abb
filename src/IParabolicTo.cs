/*
 * Moves this transform to a target in a straight line in x and y while adding a vertical arc, like
 * a thrown object. _ParabolicTo picks a starting vertical speed so the arc returns to zero height
 * at time. ParabolicTime gives that landing time, and ParabolicCurve gives the height offset at a
 * given moment. Starting a new move stops the old one, and Stop ends a move without raising
 * onMoveFinished.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class IParabolicTo : MonoBehaviour
{

    public Vector2 targetPosition;
    public float time = .5f;
    public float gravity = -10;

    public bool playOnStart = false;

    bool isMoving = false;
    IEnumerator currentMoveCoroutine = null;

    public UnityEvent onMoveFinished = new UnityEvent();
    public bool IsMoving { get { return isMoving; } }

    public void Play()
    {
        ParabolicTo(targetPosition, time, gravity);
    }

    public void Stop()
    {
        if(isMoving)
        {
            StopCoroutine(currentMoveCoroutine);
            isMoving = false;
        }
    }

    public void ParabolicTo(Vector2 targetPosition, float time, float gravity)
    {
        if (isMoving)
        {
            StopCoroutine(currentMoveCoroutine);
        }
        currentMoveCoroutine = _ParabolicTo(targetPosition, time, gravity);
        StartCoroutine(currentMoveCoroutine);
    }

    IEnumerator _ParabolicTo(Vector2 targetPosition, float time, float gravity)
    {
        isMoving = true;

        // Example: with gravity -10 and time 0.5, the vertical speed is 2.5. ParabolicTime then
        // gives 2 * |2.5 / -10| = 0.5, so the straight-line part and the arc both finish at time.
        // At the peak, 0.25 s in, the arc adds 0.3125.
        float verticalVelocity = -gravity * time / 2;
        float totalTime = ParabolicTime(verticalVelocity, gravity);

        float timer = 0;
        float oldPosZ = this.transform.position.z;
        Vector2 oldPosition = this.transform.position;


        while (targetPosition != (Vector2)this.transform.position)
        {
            Vector3 newPosition = Vector2.Lerp(oldPosition, targetPosition, timer / totalTime);
            newPosition.z = oldPosZ;
            newPosition.y += ParabolicCurve(verticalVelocity, gravity, timer);
            this.transform.position = newPosition;

            timer += Time.deltaTime;
            yield return null;
        }

        isMoving = false;
        onMoveFinished.Invoke();
    }

    private float ParabolicCurve(float velocity, float gravity, float timePosition)
    {
        // After the landing time the offset is 0, so the final frame sits on the straight-line
        // target and the loop check can pass.
        if(timePosition >= ParabolicTime(velocity, gravity)){
            return 0;
        }

        float h = velocity * timePosition + .5f * gravity * timePosition * timePosition;
        return h;
    }

    private float ParabolicTime(float velocity, float gravity)
    {
        // The height v*t + g*t*t/2 returns to zero only at t = -2v/g. When velocity and gravity
        // have the same sign it never comes back, and that case is reported as infinite.
        if((velocity * gravity) > 0)
        {
            return float.PositiveInfinity;
        }
        float v = Mathf.Abs(velocity / gravity);
        return 2 * v;
    }

    private void Start()
    {
        if (playOnStart)
            ParabolicTo(targetPosition, time, gravity);
    }
}
