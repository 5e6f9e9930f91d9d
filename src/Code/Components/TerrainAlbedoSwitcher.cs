/*
 * Matches the terrain's look to the current season. SwitchAlbedo reads the season from the season
 * manager, compares it with two serialized Season references, then sets the main texture on one
 * material and gives each listed mesh renderer a season-specific material.
 */
using System.Collections.Generic;
using Code.ScriptableObjects;
using UnityEngine;
using UnityEngine.Serialization;

namespace Code.Components
{
    /// <summary>
    /// A component that will switch the appearance of the terrain and base based on the current season.
    /// </summary>
    public class TerrainAlbedoSwitcher : MonoBehaviour
    {
        [SerializeField]
        [Tooltip("The seasonal manager.")]
        private SeasonManager seasonalManager;
        [SerializeField]
        [Tooltip("The texture to use for Spring.")]
        private Texture2D springTexture;
        [SerializeField]
        [Tooltip("The texture to use for Autumn.")]
        private Texture2D autumnTexture;
        [SerializeField]
        [Tooltip("The material to use for Spring.")]
        private Material springMaterial;
        [SerializeField]
        [Tooltip("The material to use for Autumn.")]
        private Material autumnMaterial;
        [SerializeField]
        private Season spring;
        [SerializeField]
        private Season autumn;
        [FormerlySerializedAs("target")]
        [SerializeField]
        [Tooltip("The material that is the target for the albedo change.")]
        private Material albedoTarget;
        [SerializeField]
        [Tooltip("The targets for the material switches.")]
        private List<MeshRenderer> materialTargets;

        /// <summary>
        /// Change the albedo of the terrain target based on the current season.
        /// </summary>
        public void SwitchAlbedo()
        {
            // Seasons are compared with ==. A season equal to neither spring nor autumn leaves the
            // texture and the materials as they were.
            if (seasonalManager.CurrentSeason == spring)
            {
                // This changes the referenced material itself, so every renderer using that
                // material shows the new texture.
                albedoTarget.mainTexture = springTexture;
                foreach (var target in materialTargets)
                {
                    target.material = springMaterial;
                }
            }

            // This is a separate if rather than an else, so if spring and autumn are the same
            // asset, both blocks run and the autumn settings win.
            if (seasonalManager.CurrentSeason == autumn)
            {
                albedoTarget.mainTexture = autumnTexture;
                foreach (var target in materialTargets)
                {
                    target.material = autumnMaterial;
                }
            }
        }
    }
}
