/*
 * Lets the player answer a test by moving a pen onto one of several positions. On any left-button
 * release, Update finds the nearest position within determinRange. Check then moves the pen there,
 * plays its brush animation and shows that position's check mark. It moves the pen back and
 * reports right or wrong to the XTS_TestCtl on the object named Test. A release far from every
 * position sends the pen home instead. isMoving blocks input while the pen moves or a result
 * plays.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DragonBones;

public class XTS_ToggleCheck : MonoBehaviour
{
    public GameObject pen;
    public Vector2[] positions;
    private Vector2 orgPenPos;

    public GameObject[] Checks;

    private bool isMoving;

    public int rightCheck;

    private XTS_TestCtl testCtl;

    public float time = 1;

    public float determinRange = 1.5f;

    private void SetOn(int index)
    {
        for (int i = 0; i < Checks.Length; i++)
        {
            Checks[i].SetActive(false);
        }
        Checks[index].SetActive(true);
    }

    public void Check(int index)
    {
        if (isMoving)
        {
            return;
        }
        isMoving = true;
        StartCoroutine(_Check(index));
    }

    public IEnumerator _Check(int index)
    {
        pen.GetComponent<BoxCollider2D>().enabled = false;
        Vector2 currentPenPos = pen.transform.position;
        float timer = 0;
        while ((Vector2)pen.transform.position != positions[index])
        {
            pen.transform.position = Vector2.Lerp(currentPenPos, positions[index], timer / time);
            timer += Time.deltaTime;
            yield return null;
        }
        // Start froze the brush animation with timeScale 0; setting it to 1 here lets it play
        // once.
        pen.GetComponent<UnityArmatureComponent>().animation.Play("brush", 1).timeScale = 1f;

        while (pen.GetComponent<UnityArmatureComponent>().animation.isCompleted == false)
        {
            yield return null;
        }
        // SetOn hides every check mark before showing this one, so only the latest answer stays
        // marked.
        SetOn(index);
        timer = 0;
        while ((Vector2)pen.transform.position != orgPenPos)
        {
            pen.transform.position = Vector2.Lerp(positions[index], orgPenPos, timer / time);
            timer += Time.deltaTime;
            yield return null;
        }
        if (index == rightCheck)
        {
            StartCoroutine(testCtl.TestPass());
            // After a right answer isMoving stays true, so the pen takes no more input.
            isMoving = true;
        }
        else
        {
            // A wrong answer waits for the teacher's fail line before the pen can be used again.
            yield return StartCoroutine(testCtl.TestFail());
            pen.GetComponent<BoxCollider2D>().enabled = true;
            isMoving = false;
        }
    }

    private IEnumerator PenMoveBack()
    {
        isMoving = true;
        pen.GetComponent<BoxCollider2D>().enabled = false;
        float timer = 0;
        Vector2 currentPenPos = pen.transform.position;
        while ((Vector2)pen.transform.position != orgPenPos)
        {
            // Doubling the fraction makes the return take half of time: 0.5 seconds when time is
            // 1.
            pen.transform.position = Vector2.Lerp(currentPenPos, orgPenPos, timer * 2 / time);
            timer += Time.deltaTime;
            yield return null;
        }
        pen.GetComponent<BoxCollider2D>().enabled = true;
        isMoving = false;
    }

    void Start()
    {
        pen.GetComponent<UnityArmatureComponent>().animation.Play("brush", 1).timeScale = 0f;
        testCtl = GameObject.Find("Test").GetComponent<XTS_TestCtl>();
        orgPenPos = pen.transform.position;
    }

    void Update()
    {
        if (isMoving)
        {
            return;
        }
        if (Input.GetMouseButtonUp(0))
        {
            // int.MaxValue marks that nothing matched. With distances 2.0, 0.8 and 1.2 and a
            // determinRange of 1.5, index ends at 1. The strict < keeps the first of any equal
            // distances.
            int index = int.MaxValue;
            float distance = float.MaxValue;
            for (int i = 0; i < positions.Length; i++)
            {
                float d = ((Vector2)pen.transform.position - positions[i]).magnitude;
                if (d < determinRange && d < distance)
                {
                    distance = d;
                    index = i;
                }
            }
            if (index < int.MaxValue)
            {
                Check(index);
            }
            else
            {
                StartCoroutine(PenMoveBack());
            }
        }
    }
}
