/*
 * Fills a horizontal ScrollRect with one item per configured app, adds one page toggle per page,
 * and pages through the list with animated scrolling. Start loads the config and skips the running
 * app's own package. It then works out what share of the normalized scroll range one item and one
 * page cover. Update maps the scroll position back to a page index every frame and turns on the
 * matching toggle. Paging and Update do nothing until Start sets isInteractable.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Extend_ScrollViewApps : MonoBehaviour
{
    public ScrollRect scrollRect;
    public Extend_ScrollViewAppsItem appItemPrefab;
    public Toggle togglePrefab;
    public Transform toggleParent;
    public AudioClip audioClick;

    Toggle[] toggles;
    IEnumerator slideCoroutine;

    public int countPerPage = 3;
    bool isInteractable = false;

    public bool setInteractable{
        get { return isInteractable; }
        set { isInteractable = value; }
    }

    int currentPageIndex;
    float ratePerItem;
    float ratePerPage;
    /// <summary>
    /// Counts the items on a last, partly filled page, and is 0 when the pages divide evenly.
    /// </summary>
    int overflowItemNumber;

    IEnumerator Start()
    {
        Debug.Log("-------------Start-------");
        yield return Extend_AppsConfig.GetAppsConfig();
        var apps = Extend_AppsConfig.GetApps();
        Debug.Log("-------------Start-------" + apps.Length);
        var appCount = apps.Length;
        for (int i = 0; i < apps.Length; i++)
        {
            // The entry whose package equals Const.Instance.PACKAGE_NAME is neither shown nor
            // counted.
            if(apps[i].packageName == Const.Instance.PACKAGE_NAME){
                appCount--;
                continue;
            }
            AddAppItemToScrollView(apps[i]);
        }

        // Worked example: with 7 apps and 3 per page, overflowItemNumber is 1 and pageNumber is
        // ceil(7/3) = 3.
        overflowItemNumber = appCount % countPerPage;

        int pageNumber = (int)Mathf.Ceil(((float)appCount) / countPerPage);

        // The normalized position spans the content beyond one visible page, which is appCount -
        // countPerPage items. With 7 apps that gives ratePerItem 1/4 and ratePerPage 0.75. With
        // one app or none, ratePerItem is 1.
        ratePerItem = (appCount <= 1) ? 1 : (1.0f / (appCount - countPerPage));

        ratePerPage = countPerPage * ratePerItem;

        InitToggles(pageNumber);

        isInteractable = true;
    }

    public void AddAppItemToScrollView(Extend_App app)
    {
        Extend_ScrollViewAppsItem appUI = Object.Instantiate(appItemPrefab, scrollRect.content);
        appUI.Init(ref app);
    }

    public void InitToggles(int count)
    {
        toggles = new Toggle[count];

        for (int i = 0; i < toggles.Length; i++)
        {
            toggles[i] = Object.Instantiate(togglePrefab, toggleParent);
        }
    }

    public void NextPage()
    {
        if (!isInteractable)
            return;
        AudioPlayer.GetInstance().PlayAudio(this, audioClick);

        // The small offset puts the target just past the page boundary, so Update's floor lands on
        // the new page. From page 0 the target is 0.751, and floor(0.751/0.75) = 1. _SlideTo
        // clamps targets that go past either end.
        SlideTo((currentPageIndex + 1) * ratePerPage + 1e-3f);
    }

    public void PreviousPage()
    {
        if (!isInteractable)
            return;
        AudioPlayer.GetInstance().PlayAudio(this, audioClick);

        SlideTo((currentPageIndex - 1) * ratePerPage + 1e-3f);
    }

    /// <summary>
    /// Stopping the previous slide keeps two coroutines from writing the scroll position at once.
    /// </summary>
    public void SlideTo(float targetPosition)
    {
        if (slideCoroutine != null)
            StopCoroutine(slideCoroutine);
        slideCoroutine = _SlideTo(targetPosition);
        StartCoroutine(slideCoroutine);
    }

    IEnumerator _SlideTo(float targetPosition)
    {
        float timer = 0;
        float time = 0.5f;

        targetPosition = Mathf.Clamp01(targetPosition);

        float currentPosition = scrollRect.horizontalNormalizedPosition;
        // Interpolates from the position at the start to the target over a fixed 0.5 s.
        while (timer < time)
        {
            timer += Time.deltaTime;

            scrollRect.horizontalNormalizedPosition = Mathf.Lerp(currentPosition, targetPosition, timer / time);
            yield return null;
        }
    }

    void SetToggleOn(int index)
    {
        for (int i = 0; i < toggles.Length; i++)
        {
            if(i == index)
            {
                toggles[i].isOn = true;
            }
            else
            {
                // A toggle other than index is only written when it is on, so unchanged toggles
                // are not reassigned every frame.
                if (toggles[i].isOn)
                {
                    toggles[i].isOn = false;
                }
            }
        }
    }

    void Update()
    {
        if (!isInteractable)
            return;
        float position = Mathf.Clamp01(scrollRect.horizontalNormalizedPosition);

        // Near the right end, the last page is forced. With overflowItemNumber 1 and ratePerItem
        // 0.25, any position from 0.875 up counts as the last page.
        if (position + (overflowItemNumber * ratePerItem / 2) >= 1)
        {
            currentPageIndex = toggles.Length - 1;
        }
        else
        { 
            currentPageIndex = Mathf.Clamp((int)Mathf.Floor(position / ratePerPage), 0, toggles.Length - 1);
        }
        SetToggleOn(currentPageIndex);

        
    }
}
