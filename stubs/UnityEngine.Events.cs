// Stand-in for the Unity engine's events (UnityEngine.Events): only the members that the game's scripts in src/ call. Not Unity's code.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        private readonly List<UnityAction> calls = new List<UnityAction>();

        public void AddListener(UnityAction call) => calls.Add(call);

        public void Invoke()
        {
            foreach (UnityAction call in calls.ToArray())
            {
                Engine.call(() => call());
            }
        }

        //for a clone: a call to a component of the original goes to the clone's own component
        internal UnityEvent clone(Dictionary<object, object> clones)
        {
            var copy = new UnityEvent();
            foreach (UnityAction call in calls)
            {
                copy.calls.Add(call.Target != null && clones.TryGetValue(call.Target, out object target)
                    ? (UnityAction)Delegate.CreateDelegate(typeof(UnityAction), target, call.Method)
                    : call);
            }
            return copy;
        }
    }
}
