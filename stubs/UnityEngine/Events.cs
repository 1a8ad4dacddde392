// Stand-in for the Unity engine: UnityEvent with persistent calls (set up by the scenes, copied by Instantiate) and
// runtime listeners, and the editor helpers the scene builders use to add persistent calls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        internal List<(Object target, MethodInfo method, object[] args)> _persistentCalls = new List<(Object, MethodInfo, object[])>();

        internal UnityEventBase Copy(Dictionary<Object, Object> map)
        {
            var copy = (UnityEventBase)Activator.CreateInstance(GetType(), true);
            copy._persistentCalls = _persistentCalls.Select(c => ((Object)Cloner.CopyValue(c.target, map), c.method, c.args)).ToList();
            return copy;
        }

        protected void InvokePersistent()
        {
            foreach (var call in _persistentCalls.ToArray())
            {
                if (call.target)
                {
                    try
                    {
                        call.method.Invoke(call.target, call.args);
                    }
                    catch (TargetInvocationException e)
                    {
                        System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                    }
                }
            }
        }
    }

    public class UnityEvent : UnityEventBase
    {
        private readonly List<UnityAction> _listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => _listeners.Add(call);

        public void RemoveAllListeners() => _listeners.Clear();

        public void Invoke()
        {
            InvokePersistent();
            foreach (UnityAction listener in _listeners.ToArray())
            {
                listener();
            }
        }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        private readonly List<UnityAction<T0>> _listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) => _listeners.Add(call);

        public void RemoveAllListeners() => _listeners.Clear();

        public void Invoke(T0 arg0)
        {
            InvokePersistent();
            foreach (UnityAction<T0> listener in _listeners.ToArray())
            {
                listener(arg0);
            }
        }
    }
}

namespace UnityEditor.Events
{
    using UnityEngine;
    using UnityEngine.Events;

    public static class UnityEventTools
    {
        public static void AddVoidPersistentListener(UnityEventBase unityEvent, UnityAction call) => Add(unityEvent, call);

        public static void AddIntPersistentListener(UnityEventBase unityEvent, UnityAction<int> call, int argument) => Add(unityEvent, call, argument);

        public static void AddBoolPersistentListener(UnityEventBase unityEvent, UnityAction<bool> call, bool argument) => Add(unityEvent, call, argument);

        private static void Add(UnityEventBase unityEvent, Delegate call, params object[] args)
        {
            unityEvent._persistentCalls.Add(((Object)call.Target, call.Method, args));
        }
    }
}
