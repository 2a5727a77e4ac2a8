/* Boots the game through the host as a user's Play does, and drives frames for the tests. */
using System;
using System.IO;
using Cysharp.Threading.Tasks;
using Host;
using Reflex.Core;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Shared boot and frame driving for every test class. Because tests share engine and console
    /// state, the assembly runs them one at a time.
    /// </summary>
    public static class Game
    {
        /// <summary>
        /// Replaced on each boot, so a test reads only the console output since its own boot.
        /// </summary>
        public static StringWriter Log { get; private set; }

        public static Container Boot()
        {
            Log = new StringWriter();
            Console.SetOut(Log);
            // Start and then Play, followed by two frames, so the boot has settled before the
            // container is handed back.
            PlayMode.Start();
            Assert.True(PlayMode.Play());
            PlayMode.Frames(2);
            return PlayMode.Container;
        }

        public static void Until(Func<bool> condition, int maxFrames = 600)
        {
            // The condition is checked before each tick, so a condition already true costs no
            // frames. At most maxFrames ticks are run.
            for (int i = 0; i < maxFrames && !condition(); i++)
                EngineLoop.Tick();

            // Checked once more, since the loop may end on the frame limit.
            Assert.True(condition(), "not reached in " + maxFrames + " frames");
        }

        public static void Run(UniTask task)
        {
            Until(() => task.Status != UniTaskStatus.Pending);
            // Once the task is done, this rethrows a failure or cancellation into the test.
            task.GetAwaiter().GetResult();
        }

        public static T Run<T>(UniTask<T> task)
        {
            // Waits through the untyped overload, then reads the result.
            Run((UniTask)task);
            return task.GetAwaiter().GetResult();
        }
    }
}
