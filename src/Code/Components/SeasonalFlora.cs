using System.Collections.Generic;
using Code.ScriptableObjects;
using UnityEngine;

namespace Code.Components
{
    /// <summary>
    /// Controls the state of all season based flora in the scene.
    /// </summary>
    public class SeasonalFlora : MonoBehaviour
    {
        /// <summary>
        /// Data class for the seasonal association for flora.
        /// </summary>
        [System.Serializable]
        public class SeasonalFloraBinding
        {
            public Season season;
            public GameObject geometry;
        }

        [SerializeField]
        [Tooltip("The list of seasons with the associated transform to switch on.")]
        private List<SeasonalFloraBinding> seasonalFlora;
        [SerializeField]
        [Tooltip("The seasonal manger to look at.")]
        private SeasonManager seasonManager;

        /// <summary>
        /// Activates the correct seasonal flora based on the current season.
        /// </summary>
        public void UpdateSeason()
        {
            foreach (var binding in seasonalFlora)
            {
                // Every binding is set on or off, so several bindings for one season can show
                // together.
                binding.geometry.SetActive(binding.season == seasonManager.CurrentSeason);
            }
        }

        /// <summary>
        /// When the object is enabled, update the season.
        /// </summary>
        public void OnEnable()
        {
            // Syncs on each enable, so flora re-activated later still matches a season changed
            // while it was off.
            UpdateSeason();
        }
    }
}
