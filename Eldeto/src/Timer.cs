/*
 * Runs delayed callbacks as coroutines on one hidden host object. Wait creates the host on demand
 * and starts one coroutine per call.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// 延时回调: 在当前场景的 "Timer" 对象上跑协程, 场景切换后未到时的回调随之作废
/// </summary>
public class Timer : MonoBehaviour
{
    private static Timer instance;

    public static void Wait(float seconds, Action callback)
    {
        // The host is not kept across scene loads. After it is destroyed this check sees null, and
        // a new host is made.
        if (instance == null)
            instance = new GameObject("Timer").AddComponent<Timer>();
        instance.StartCoroutine(Run(seconds, callback));
    }

    private static IEnumerator Run(float seconds, Action callback)
    {
        // WaitForSeconds counts scaled time, so a time scale of 0 stalls the callback.
        yield return new WaitForSeconds(seconds);
        if (callback != null)
            callback();
    }
}
