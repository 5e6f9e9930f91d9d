using System.Collections.Generic;
using UnityEngine;

namespace Code.Events
{
    /// <summary>
    /// An event asset that tells every registered listener when it is raised.
    /// </summary>
    public class GameEvent : ScriptableObject
    {
        private readonly List<GameEventListener> _listeners = new List<GameEventListener>();

        /// <summary>
        /// Tells every registered listener, last registered first, so a listener may unregister
        /// while it responds.
        /// </summary>
        public void Raise()
        {
            for (int i = _listeners.Count - 1; i >= 0; i--)
            {
                _listeners[i].OnEventRaised();
            }
        }

        public void RegisterListener(GameEventListener listener)
        {
            _listeners.Add(listener);
        }

        public void UnregisterListener(GameEventListener listener)
        {
            _listeners.Remove(listener);
        }
    }
}
