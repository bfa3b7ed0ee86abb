/*
 * Shows the saved scroll count and animates changes by stepping the displayed number one unit
 * every 0.1 s toward total. total changes immediately and the text catches up. Overlapping Add and
 * Dec calls all chase the same total.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class XTS_ScrollTextCtl : MonoBehaviour {
    public Text textScroll;
    public int total = 0;

    // Use this for initialization
    void Start () {
        // Only reads the saved value; nothing here writes it back to XTS_UserData.
        total = XTS_UserData.GetInstance().data.items.scroll;
        textScroll.text = XTS_UserData.GetInstance().data.items.scroll.ToString();
    }

    //增加
    public void Add(int num) {
        StartCoroutine(_Add(num));
    }
    //减少
    public void Dec(int num) {
        StartCoroutine(_Dec(num));
    }

    public IEnumerator _Add(int num) {
        total += num;
        // Example: with the text at 2, Add(2) sets total to 4 and the text shows 3, then 4, about
        // 0.1 s apart.
        while (int.Parse(textScroll.text) < total) {
            textScroll.text = (int.Parse(textScroll.text) + 1).ToString();
            yield return new WaitForSeconds(0.1f);
        }
    }
    public IEnumerator _Dec(int num) {
        // A decrease larger than total is skipped, leaving both total and the text unchanged.
        if (total >= num) {
            total -= num;
            while (int.Parse(textScroll.text) > total) {
                textScroll.text = (int.Parse(textScroll.text) - 1).ToString();
                yield return new WaitForSeconds(0.1f);
            }
        }
    }
}
