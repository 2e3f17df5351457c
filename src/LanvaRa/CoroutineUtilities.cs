/*
 * Provides a coroutine that waits a given number of seconds of real time, yielding every frame, so
 * Time.timeScale does not stretch the wait.
 */
using UnityEngine;

using System.Collections;
namespace LanvaRa
{
    public static class CoroutineUtilities
    {
        public static IEnumerator WaitForRealTime(float delay)
        {
            while(true)
            {
                float pauseEndTime = Time.realtimeSinceStartup + delay;
                while(Time.realtimeSinceStartup < pauseEndTime)
                {
                    yield return 0;
                }
                break;
            }
        }
    }
}
