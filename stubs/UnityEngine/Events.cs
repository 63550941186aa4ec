// Stand-in for Unity's events (UnityEngine.Events) and the editor's persistent listeners
// (UnityEditor.Events): RemoveAllListeners removes runtime listeners only; the listeners that the
// scene wires stay, as in Unity.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        internal List<Delegate> mPersistent = new List<Delegate>();
        internal List<Delegate> mRuntime = new List<Delegate>();

        public void RemoveAllListeners() { mRuntime.Clear(); }

        internal UnityEventBase CloneEvent()
        {
            UnityEventBase e = (UnityEventBase)MemberwiseClone();
            e.mPersistent = new List<Delegate>(mPersistent);
            e.mRuntime = new List<Delegate>();
            return e;
        }

        /// <summary>Persistent listeners first, then runtime ones; a throwing listener is logged.</summary>
        protected void InvokeAll(object[] _args)
        {
            List<Delegate> all = new List<Delegate>(mPersistent);
            all.AddRange(mRuntime);
            foreach (Delegate d in all)
            {
                try { d.DynamicInvoke(d.Method.GetParameters().Length == 0 ? null : _args); }
                catch (System.Reflection.TargetInvocationException e) { Debug.LogException(e.InnerException); }
            }
        }
    }

    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction _call) { mRuntime.Add(_call); }
        public void Invoke() { InvokeAll(null); }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> _call) { mRuntime.Add(_call); }
        public void Invoke(T0 _arg) { InvokeAll(new object[] { _arg }); }
    }
}

namespace UnityEditor.Events
{
    using UnityEngine.Events;

    /// <summary>What the scene wires in the Inspector: listeners that RemoveAllListeners keeps.</summary>
    public static class UnityEventTools
    {
        public static void AddPersistentListener(UnityEvent _event, UnityAction _call) { _event.mPersistent.Add(_call); }
        public static void AddPersistentListener<T0>(UnityEvent<T0> _event, UnityAction<T0> _call) { _event.mPersistent.Add(_call); }
        /// <summary>A listener that takes no argument from the event, such as a method called with a fixed value.</summary>
        public static void AddVoidPersistentListener(UnityEventBase _event, UnityAction _call) { _event.mPersistent.Add(_call); }
    }
}
