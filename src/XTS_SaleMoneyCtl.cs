/*
 * Shows an integer sum that steps by one every 0.1 seconds toward total. Add and Dec change total
 * and start a coroutine that ticks the text until it matches. The text is parsed at every step, so
 * it must always hold an integer. Adding 15 from zero takes about 1.5 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class XTS_SaleMoneyCtl : MonoBehaviour
{
    public Text textMoney;

    public int total;

    // Start is called before the first frame update
    void Start()
    {
        textMoney.text = 0.ToString();
        total = 0;
    }

    public void Add(int num)
    {
        StartCoroutine(_Add(num));
    }

    public void Dec(int num)
    {
        StartCoroutine(_Dec(num));
    }

    public IEnumerator _Add(int num)
    {
        total += num;
        // Each step compares against the current total, so a loop already running follows later
        // changes made by another Add or Dec.
        while (int.Parse(textMoney.text) < total)
        {
            textMoney.text = (int.Parse(textMoney.text) + 1).ToString();
            yield return new WaitForSeconds(0.1f);
        }
    }

    public IEnumerator _Dec(int num)
    {
        // A decrease larger than total is ignored entirely, leaving both total and the text
        // unchanged.
        if (total >= num)
        {
            total -= num;
            while (int.Parse(textMoney.text) > total)
            {
                textMoney.text = (int.Parse(textMoney.text) - 1).ToString();
                yield return new WaitForSeconds(0.1f);
            }
        }
    }
}
