/*
 * Drives the helper for three simulated frames: it registers fixed-update and update logging
 * handlers, starts a two-step coroutine, then calls Frame.Run once per frame.
 */
using System.Collections;
using MooseRunner.Internal.Helper;
using UnityEngine;

namespace MooseRunner.Example
{
    /// <summary>
    /// Plays the engine's part for three frames.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            // The lambdas and the iterator capture this variable, so each log shows the frame
            // running at that moment.
            var frame = 0;
            IEnumerator Steps()
            {
                Debug.Log("Coroutine step 1 in frame " + frame);
                yield return null;
                Debug.Log("Coroutine step 2 in frame " + frame);
            }
            var helper = TestRunnerHelper.Instance;
            helper.TimeMonitorHelperInstance.Register(() => Debug.Log("FixedUpdate in frame " + frame), () => Debug.Log("Update in frame " + frame));
            helper.CoroutineRunnerInstance.StartCoroutine(Steps());
            for (frame = 1; frame <= 3; frame++)
            {
                Frame.Run();
            }
        }
    }
}
