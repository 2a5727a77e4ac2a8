/* Stand-in for Unity's player loop (engine): frames, frame hops, the main-thread SynchronizationContext and a reset between tests. */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Reflex.Core;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineLoop
    {
        private static readonly EngineSynchronizationContext _context = new EngineSynchronizationContext();
        private static List<Action> _scheduled = new List<Action>();

        public static void Install() => SynchronizationContext.SetSynchronizationContext(_context);

        public static void Pump()
        {
            if (SynchronizationContext.Current != _context)
            {
                Install();
            }
            _context.Pump();
        }

        public static void Schedule(Action action)
        {
            lock (_context)
            {
                _scheduled.Add(action);
            }
        }

        public static void Tick()
        {
            Time.Advance();
            List<Action> due;
            lock (_context)
            {
                due = _scheduled;
                _scheduled = new List<Action>();
            }
            foreach (var action in due)
            {
                try
                {
                    action();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
            Pump();
            foreach (var behaviour in Running())
            {
                if (!behaviour.Started)
                {
                    behaviour.Started = true;
                    behaviour.Send("Start");
                }
            }
            Broadcast("Update");
            Pump();
            Broadcast("LateUpdate");
            // Trigger messages come after LateUpdate here and no FixedUpdate is sent, whereas
            // Unity runs FixedUpdate and the physics trigger callbacks before Update.
            Physics.SendTriggerMessages();
            Pump();
        }

        public static void Reset()
        {
            SceneManager.Reset();
            foreach (var obj in Object.Live.OfType<GameObject>().ToArray())
            {
                Object.Destroy(obj);
            }
            Object.Live.Clear();
            _context.Clear();
            lock (_context)
            {
                _scheduled.Clear();
            }
            Time.Reset();
            Cursor.lockState = CursorLockMode.None;
            Physics.Reset();
            AssetStore.Clear();
            ContainerScope.Clear();
        }

        private static void Broadcast(string message)
        {
            foreach (var behaviour in Running())
            {
                if (behaviour.Started && behaviour.enabled && behaviour.gameObject.InLoadedScene)
                {
                    behaviour.Send(message);
                }
            }
        }

        private static Behaviour[] Running() =>
            Object.Live.OfType<Behaviour>().Where(b => b.Awoken && b.enabled && b.gameObject.InLoadedScene).ToArray();
    }
}
