/*
 * Shows either the plant objects or the non-plant objects, starting from the serialized flag in
 * Start and flipping that flag on each Toggle call.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Code.Components
{
    public class PlantToggle : MonoBehaviour
    {
        [SerializeField]
        [Tooltip("This is exposed to set the default state.")]
        private bool showPlant;
        [SerializeField]
        private List<GameObject> plantObjects;
        [SerializeField]
        private List<GameObject> nonPlantObjects;

        public void Start()
        {
            SetObjectActiveState();
        }

        public void Toggle()
        {
            showPlant = !showPlant;
            SetObjectActiveState();
        }

        /// <summary>
        /// The non-plant loop runs last, so an object placed in both lists ends up in the non-plant
        /// state.
        /// </summary>
        private void SetObjectActiveState()
        {
            foreach (var obj in plantObjects)
            {
                obj.SetActive(showPlant);
            }

            foreach (var obj in nonPlantObjects)
            {
                obj.SetActive(!showPlant);
            }
        }
        
    }
}
