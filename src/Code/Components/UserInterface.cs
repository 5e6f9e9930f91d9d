using System.Collections.Generic;
using Code.Events;
using Code.ScriptableObjects;
using UnityEngine;

namespace Code.Components
{
    /// <summary>
    /// Defines the user interface that switches languages and season.
    /// </summary>
    public class UserInterface : MonoBehaviour
    {
        [SerializeField]
        [Tooltip("The event to raise when the season is to change.")]
        private GameEvent seasonalEvent;
        [SerializeField]
        [Tooltip("The seasonal manager.")]
        private SeasonManager seasonManager;
        [SerializeField]
        [Tooltip("The season to start the application in.")]
        private Season startingSeason;
        [SerializeField]
        [Tooltip("List of English labels.")]
        private List<GameObject> englishLabels;
        [SerializeField]
        [Tooltip("List of French labels.")]
        private List<GameObject> frenchLabels;

        /// <summary>
        /// Invokes the starting season as well as the language that the scene starts in.
        /// </summary>
        public void Awake()
        {
            // The season must be set before raising the event so listeners read the starting
            // season.
            seasonManager.CurrentSeason = startingSeason;
            seasonalEvent.Raise();
            // English is the default language at startup.
            ShowEnglishLabels();
        }
        
        /// <summary>
        /// Raise the Seasonal event to switch the season.
        /// </summary>
        public void RaiseSeasonChange(Season newSeason)
        {
            seasonManager.CurrentSeason = newSeason;
            // Listeners read the new season from the manager rather than from the event.
            seasonalEvent.Raise();
        }

        /// <summary>
        /// Displays the labels in English.
        /// </summary>
        public void ShowEnglishLabels()
        {
            // French labels are hidden before English ones are shown; the two lists are assumed
            // not to share objects.
            foreach (var label in frenchLabels)
            {
                label.SetActive(false);
            }
            
            foreach (var label in englishLabels)
            {
                label.SetActive(true);
            }
        }

        /// <summary>
        /// Displays the labels in French.
        /// </summary>
        public void ShowFrenchLabels()
        {
            foreach (var label in frenchLabels)
            {
                label.SetActive(true);
            }
            
            foreach (var label in englishLabels)
            {
                label.SetActive(false);
            }
        }
    }
}
