/*
 * Supplies a lazily created MonoBehaviour that runs coroutines for code without one of its own.
 * Coroutines started here end when the proxy object is destroyed. StopCoroutineProxy needs the
 * same IEnumerator object that was started.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class XTS_CoroutineProxy : MonoBehaviour {
    private static XTS_CoroutineProxy _instance = null;

    /// <summary>
    /// 获取协同代理实例
    /// </summary>
    /// <returns></returns>
    public static XTS_CoroutineProxy GetInstance()
    {
        // A destroyed proxy compares equal to null, so a fresh one is created.
        if (_instance == null)
        {
            _instance = new GameObject("CoroutineProxy").AddComponent<XTS_CoroutineProxy>();
        }
        return _instance;
    }

    /// <summary>
    /// 开始一个新的协程
    /// </summary>
    /// <param name="coroutine"></param>
    /// <returns></returns>
    public Coroutine StartCoroutineProxy(IEnumerator coroutine)
    {
        return StartCoroutine(coroutine);
    }

    /// <summary>
    /// 停止一个协同程序
    /// </summary>
    /// <param name="coroutine"></param>
    public void StopCoroutineProxy(IEnumerator coroutine)
    {
        StopCoroutine(coroutine);
    }

    /// <summary>
    /// 停止所有协程
    /// </summary>
    public void StopAllCoroutineProxy()
    {
        StopAllCoroutines();
    }
}
