/*
 * Moves this transform's x and y to a target over a set time, in world or local space, and keeps z
 * unchanged. MoveTo cancels a running move before starting a new one. A move that reaches the
 * target raises onMoveFinished, while Stop ends a move without raising it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class IMoveTo : MonoBehaviour {

    public enum Mode
    {
        World,
        Local,
    }

    public Vector2 targetPosition;
    public Mode mode = Mode.World;
    public float time = .5f;

    public bool playOnStart = false;

    bool isMoving = false;
    IEnumerator currentMoveCoroutine = null;

    public UnityEvent onMoveFinished = new UnityEvent();
    public bool IsMoving { get { return isMoving; } }

    public void Play()
    {
        MoveTo(targetPosition, time, mode);
    }

    public void Stop()
    {
        if(isMoving)
        {
            StopCoroutine(currentMoveCoroutine);
            isMoving = false;
        }
    }

    public void MoveTo(Vector2 targetPosition, float time, Mode mode)
    {
        if (isMoving)
        {
            // isMoving is not cleared here because the new coroutine sets it to true again before
            // its first yield.
            StopCoroutine(currentMoveCoroutine);
        }
        currentMoveCoroutine = _MoveTo(targetPosition, time, mode);
        StartCoroutine(currentMoveCoroutine);
    }

    IEnumerator _MoveTo(Vector2 targetPosition, float time, Mode mode)
    {
        isMoving = true;
        float timer = 0;
        float oldPosZ = (mode == Mode.World) ? this.transform.position.z : this.transform.localPosition.z;
        Vector2 oldPosition = (mode == Mode.World) ? this.transform.position : this.transform.localPosition;

        // Vector2 == compares within a small tolerance, and Lerp clamps t at 1, so the loop ends
        // on the frame after the timer reaches time. With time 0.5, a timer of 0.25 puts the
        // object halfway.
        while (targetPosition != (Vector2)((mode == Mode.World) ? this.transform.position : this.transform.localPosition))
        {
            Vector3 newPosition = Vector2.Lerp(oldPosition, targetPosition, timer / time);
            newPosition.z = oldPosZ;
            if (mode == Mode.World)
                this.transform.position = newPosition;
            else
                this.transform.localPosition = newPosition;

            timer += Time.deltaTime;
            yield return null;
        }

        isMoving = false;
        onMoveFinished.Invoke();
    }

    private void Start()
    {
        if (playOnStart)
            MoveTo(targetPosition, time, mode);
    }
}
