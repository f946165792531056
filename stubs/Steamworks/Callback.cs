// Stand-in for the Steamworks package: a registered handler for one callback type. Every
// created callback stays registered (until SteamAPI.Shutdown) and receives the
// results SteamAPI.RunCallbacks delivers; one whose target object was destroyed is dropped.
using System;
using System.Collections.Generic;

namespace Steamworks
{
    public sealed class Callback<T>
    {
        private static readonly List<Callback<T>> registered = new List<Callback<T>>();

        private readonly Action<T> handler;

        private Callback(Action<T> handler)
        {
            this.handler = handler;
        }

        public static Callback<T> Create(Action<T> handler)
        {
            var callback = new Callback<T>(handler);
            registered.Add(callback);
            CallbackDispatcher.Register(typeof(T), Clear);
            return callback;
        }

        internal static void Dispatch(T result)
        {
            foreach (var callback in registered.ToArray())
            {
                if (callback.handler.Target is UnityEngine.Object owner && owner == null)
                {
                    registered.Remove(callback);
                    continue;
                }
                callback.handler(result);
            }
        }

        private static void Clear()
        {
            registered.Clear();
        }
    }

    // Pending results, delivered in order by SteamAPI.RunCallbacks.
    internal static class CallbackDispatcher
    {
        private static readonly Queue<Action> pending = new Queue<Action>();
        private static readonly Dictionary<Type, Action> clears = new Dictionary<Type, Action>();

        public static void Register(Type type, Action clear)
        {
            clears[type] = clear;
        }

        public static void Queue<T>(T result)
        {
            pending.Enqueue(() => Callback<T>.Dispatch(result));
        }

        // Delivers the results queued so far; results queued by a handler wait for the next run.
        public static void Run()
        {
            int count = pending.Count;
            for (int i = 0; i < count; i++)
            {
                pending.Dequeue()();
            }
        }

        public static void Reset()
        {
            pending.Clear();
            foreach (var clear in clears.Values)
            {
                clear();
            }
        }
    }
}
