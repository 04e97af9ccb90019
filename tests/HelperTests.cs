/*
 * Checks the helper against the Unity stub under xUnit: Instance gives one GameObject carrying
 * both components, registered handlers and coroutines advance with each Frame.Run, a second helper
 * or runner is destroyed, and a bare helper logs its missing components.
 */
using System;
using System.Collections;
using System.IO;
using MooseRunner.Internal.Helper;
using UnityEngine;
using Xunit;

namespace MooseRunner.Tests
{
    public class HelperTests
    {
        private readonly StringWriter log = new StringWriter();

        /// <summary>
        /// xUnit builds a new instance per test, so this runs before each one, capturing both
        /// output streams and destroying the previous helper's GameObject together with its
        /// components, so Frame.Run no longer reaches them.
        /// </summary>
        public HelperTests()
        {
            Console.SetOut(log);
            Console.SetError(log);
            UnityEngine.Object.Destroy(TestRunnerHelper.Instance.gameObject);
        }

        [Fact]
        public void InstanceBuildsOneHelperWithItsComponents()
        {
            var helper = TestRunnerHelper.Instance;
            Assert.Same(helper.gameObject, helper.CoroutineRunnerInstance.gameObject);
            Assert.Same(helper.gameObject, helper.TimeMonitorHelperInstance.gameObject);
            Assert.Same(helper, TestRunnerHelper.Instance);
        }

        [Fact]
        public void RegisteredHandlersRunEachFrameUntilReplaced()
        {
            var fixedUpdates = 0;
            var updates = 0;
            var monitor = TestRunnerHelper.Instance.TimeMonitorHelperInstance;
            monitor.Register(() => fixedUpdates++, () => updates++);
            Frame.Run();
            Frame.Run();
            // Clears both handlers, so the third frame counts nothing and two frames give (2, 2).
            monitor.Register(null, null);
            Frame.Run();
            Assert.Equal((2, 2), (fixedUpdates, updates));
        }

        [Fact]
        public void CoroutineAdvancesOneStepEachFrame()
        {
            var steps = 0;
            IEnumerator TwoSteps()
            {
                steps++;
                yield return null;
                steps++;
            }
            var runner = TestRunnerHelper.Instance.CoroutineRunnerInstance;
            Assert.Same(CoroutineRunner.Instance, runner);
            runner.StartCoroutine(TwoSteps());
            // The routine was only queued; this frame's step runs it to the yield, giving 1, and
            // the next frame finishes it.
            Frame.Run();
            Assert.Equal(1, steps);
            Frame.Run();
            Assert.Equal(2, steps);
        }

        [Fact]
        public void SecondHelperAndRunnerAreDestroyed()
        {
            var helper = TestRunnerHelper.Instance;
            // Awake runs inside AddComponent, and a destroyed object equals null under the stub's
            // ==.
            Assert.True(new GameObject("Second").AddComponent<TestRunnerHelper>() == null);
            Assert.Contains("Duplicate RuntimeHelper instance on 'Second' destroyed.", log.ToString());
            Assert.True(new GameObject("Runner").AddComponent<CoroutineRunner>() == null);
            Assert.True(helper != null);
        }

        [Fact]
        public void HelperWithoutItsComponentsReportsThem()
        {
            new GameObject("Bare").AddComponent<TestRunnerHelper>();
            Assert.Contains("Missing components on RuntimeHelperPrefab!", log.ToString());
        }
    }
}
