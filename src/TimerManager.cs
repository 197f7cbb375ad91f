using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Named one-shot timers on the frame clock; Launch adds this component. A timer added under the
/// name of one still waiting replaces it.
/// </summary>
public class TimerManager : MonoBehaviour
{
    class Timer
    {
        public string name;
        public float time;
        public Action<object[]> callback;
    }

    static List<Timer> timers = new List<Timer>();

    public static void AddDelayTimer(string name, float delay, Action<object[]> callback)
    {
        timers.RemoveAll((t) => t.name == name);
        Timer timer = new Timer();
        timer.name = name;
        timer.time = Time.time + delay;
        timer.callback = callback;
        timers.Add(timer);
    }

    public static void ClearTimer()
    {
        timers.Clear();
    }

    void Update()
    {
        foreach (Timer timer in timers.ToArray())
        {
            if (timer.time <= Time.time && timers.Remove(timer))
                timer.callback(new object[0]);
        }
    }
}
