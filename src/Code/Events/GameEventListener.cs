using UnityEngine;
using UnityEngine.Events;

namespace Code.Events
{
    /// <summary>
    /// Invokes its response whenever its event is raised while it is enabled.
    /// </summary>
    public class GameEventListener : MonoBehaviour
    {
        [SerializeField]
        [Tooltip("The event to listen to.")]
        private GameEvent gameEvent;
        [SerializeField]
        [Tooltip("The response to invoke when the event is raised.")]
        private UnityEvent response;

        public void OnEnable()
        {
            gameEvent.RegisterListener(this);
        }

        public void OnDisable()
        {
            gameEvent.UnregisterListener(this);
        }

        /// <summary>
        /// Invokes the response to the event.
        /// </summary>
        public void OnEventRaised()
        {
            response.Invoke();
        }
    }
}
