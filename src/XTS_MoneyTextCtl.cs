/*
 * Shows the saved money count and animates changes by stepping the displayed number one unit every
 * 0.1 s toward total. total changes at once and the text catches up. Several running Add or Dec
 * coroutines all chase the same total.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class XTS_MoneyTextCtl : MonoBehaviour {
    public Text textMoney;
    public int total = 0;

    // Use this for initialization
    void Start () {
        // Only reads the saved value; changes made here are not written back to XTS_UserData.
        total = XTS_UserData.GetInstance().data.items.money;
        textMoney.text = XTS_UserData.GetInstance().data.items.money.ToString();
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
        // Example: with the text at 5, Add(3) sets total to 8 and the text shows 6, 7, 8 over
        // about 0.3 s.
        while (int.Parse(textMoney.text) < total) {
            textMoney.text = (int.Parse(textMoney.text) + 1).ToString();
            yield return new WaitForSeconds(0.1f);
        }
    }
    public IEnumerator _Dec(int num) {
        // A decrease larger than total is ignored entirely.
        if (total >= num) {
            total -= num;
            while (int.Parse(textMoney.text) > total) {
                textMoney.text = (int.Parse(textMoney.text) - 1).ToString();
                yield return new WaitForSeconds(0.1f);
            }
        }
    }
}
