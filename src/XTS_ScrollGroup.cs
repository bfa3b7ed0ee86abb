/*
 * Shows the scroll prefabs in pages of positions.Length slots and changes page on a swipe.
 * SlideNext moves the current scrolls out to the left and brings the next ones in from the right.
 * SlidePreview does the reverse. Both move one scroll at a time and share isMoving, so only one
 * slide runs at once. placedCount records how far through scrolls the shown page reaches, and
 * ToggleChange turns it into the lit page toggle. Drag polls the mouse every frame and starts a
 * slide on a short horizontal swipe.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class XTS_ScrollGroup : MonoBehaviour
{
    public Vector2[] positions;
    public Vector2 leftStartPos;
    public Vector2 rightStartPos;
    private GameObject[] exists;

    public GameObject[] scrolls;
    /// <summary>
    /// Static, so the page survives reloading the scene; it counts the scrolls already placed.
    /// </summary>
    private static int placedCount = 0;

    private bool isMoving;
    public float time = 0.5f;

    public Transform transformToggles;
    public GameObject toggle;
    public List<GameObject> Toggles = new List<GameObject>();

    public AudioClip audioChange;

    private void Start()
    {
        // Rewinds placedCount to the start of the last shown page so Start's SlideNext reopens it;
        // with 3 slots, placedCount 7 becomes 6 and placedCount 3 becomes 0. The 3 assumes three
        // positions.
        placedCount = (placedCount - 1) / 3 * 3 < 3 ? 0 : (placedCount - 1) / 3 * 3;
        exists = new GameObject[positions.Length];
        StartCoroutine(SlideNext());
        StartCoroutine(Drag());
        // ToggleInit has to run before ToggleChange, which indexes the Toggles it creates.
        ToggleInit();
        ToggleChange();
    }

    private void ToggleInit()
    {
        // One toggle per page, rounded up: 7 scrolls in 3 slots give 3 toggles.
        for (int i = 0; i < Mathf.CeilToInt(scrolls.Length * 1f / positions.Length); ++i)
        {
            GameObject go = Instantiate(toggle, transformToggles);
            Toggles.Add(go);
        }
    }

    private void ToggleChange()
    {
        // After a slide placedCount is one past the last shown scroll, so placedCount 7 with 3
        // slots gives page 2.
        int currentIndex = Mathf.FloorToInt((placedCount - 1) / positions.Length);
        for (int i = 0; i < Toggles.Count; i++)
        {
            Toggles[i].GetComponent<Toggle>().isOn = false;
        }
        // Only the current page's toggle ends up on. placedCount 0 gives (0 − 1) / 3, which
        // integer division truncates to 0, the first page.
        Toggles[currentIndex].GetComponent<Toggle>().isOn = true;
    }

    public IEnumerator SlideNext()
    {
        // When placedCount equals scrolls.Length the last scroll is already shown, so there is no
        // next page.
        if (placedCount == scrolls.Length)
        {
            yield break;
        }
        if (isMoving)
        {
            yield break;
        }
        isMoving = true;

        for (int i = 0; i < positions.Length; i++)
        {
            // Slots fill from index 0, so the first empty slot ends the page. Destroyed objects
            // compare equal to null under Unity's == overload, so slots emptied by an earlier
            // slide also count as empty.
            if (exists[i] == null)
            {
                break;
            }
            GameObject gameObj = exists[i];
            yield return ScrollMove(gameObj, positions[i], leftStartPos, time);
            Destroy(gameObj);
        }

        for (int i = 0; i < positions.Length; i++)
        {
            // A short last page stops here and leaves the later slots empty; with 7 scrolls and 3
            // slots the third page holds one scroll, in slot 0.
            if (placedCount >= scrolls.Length)
            {
                break;
            }
            GameObject gameObj = Instantiate(scrolls[placedCount], transform);
            gameObj.transform.position = rightStartPos;
            exists[i] = gameObj;
            yield return ScrollMove(gameObj, rightStartPos, positions[i], time);
            // placedCount advances only once each scroll has arrived, keeping it equal to the
            // scrolls placed.
            placedCount++;
        }
        ToggleChange();
        isMoving = false;

    }
    public IEnumerator SlidePreview()
    {
        // At or below positions.Length the first page is shown, and there is nothing earlier to go
        // back to.
        if (placedCount <= positions.Length)
        {
            yield break;
        }
        if (isMoving)
        {
            yield break;
        }
        isMoving = true;

        for (int i = positions.Length - 1; i > -1; i--)
        {
            // Walking right to left skips the empty slots of a short page. From a third page
            // holding only scroll 6, placedCount goes from 7 to 6, and the refill fills slots 2,
            // 1, 0 with scrolls 5, 4, 3.
            if (exists[i] == null)
            {
                continue;
            }
            GameObject gameObj = exists[i];
            yield return ScrollMove(gameObj, positions[i], rightStartPos, time);
            Destroy(gameObj);
            // placedCount drops once per removed scroll, landing on the index of the first of them.
            placedCount--;
        }

        // refillCount walks back from there so the earlier page refills right to left without
        // moving placedCount.
        var refillCount = placedCount;
        for (int i = positions.Length - 1; i > -1; i--)
        {
            // Stops at the start of scrolls, so the refill never indexes below 0.
            if (refillCount - 1 <= -1)
            {
                break;
            }
            GameObject gameObj = Instantiate(scrolls[refillCount - 1], transform);
            gameObj.transform.position = leftStartPos;
            exists[i] = gameObj;
            yield return ScrollMove(gameObj, leftStartPos, positions[i], time);
            refillCount--;
        }
        ToggleChange();
        isMoving = false;
    }

    private IEnumerator ScrollMove(GameObject gameObj, Vector2 startPos, Vector2 endPos, float time)
    {
        AudioPlayer.GetInstance().PlayAudio(this, audioChange);
        gameObj.transform.position = startPos;
        float timer = 0;
        // Lerp clamps at 1, so each move ends exactly on endPos after about time seconds; the
        // change sound plays once for every scroll moved.
        while ((Vector2)gameObj.transform.position != endPos)
        {
            gameObj.transform.position = Vector2.Lerp(startPos, endPos, timer / time);
            timer += Time.deltaTime;
            yield return null;
        }
    }

    private IEnumerator Drag()
    {
        // This local half-second limit on press length is separate from the time field, which sets
        // slide speed.
        float time = 0.5f;
        float timer = 0;
        bool buttonDown = false;
        Vector2 startPos = Vector2.zero;
        Vector2 endPos = Vector2.zero;
        Vector2 offset = Vector2.zero;
        while (true)
        {

            if (buttonDown)
            {
                timer += Time.deltaTime;
            }
            else
            {
                timer = 0;
            }

            if (Input.GetMouseButtonDown(0))
            {
                startPos = Input.mousePosition;
                var rect = GetComponent<RectTransform>().rect;
                Vector2 posToScreen = Camera.main.ScreenToWorldPoint(startPos);
                if (Mathf.Abs(posToScreen.x - gameObject.transform.position.x) < rect.width / 200)
                {
                    if (Mathf.Abs(posToScreen.y - gameObject.transform.position.y) < rect.height / 200)
                    {
                        buttonDown = true;
                    }
                }
            }

            if (Input.GetMouseButtonUp(0) && buttonDown)
            {
                buttonDown = false;
                if (timer < time)
                {
                    endPos = Input.mousePosition;
                    offset = endPos - startPos;
                    // A swipe needs over 200 screen pixels of horizontal travel, and more
                    // horizontal than vertical travel. A swipe to the right goes back a page; a
                    // swipe to the left goes forward.
                    if (Mathf.Abs(offset.x) > 200 && Mathf.Abs(offset.x) > Mathf.Abs(offset.y))
                    {
                        if (offset.x > 0)
                        {
                            StartCoroutine(SlidePreview());
                        }
                        else
                        {
                            StartCoroutine(SlideNext());
                        }
                    }
                }
            }
            yield return null;
        }
    }
}
