using UnityEngine;

namespace Code.ScriptableObjects
{
    /// <summary>
    /// Holds the season that the terrarium is currently shown in.
    /// </summary>
    public class SeasonManager : ScriptableObject
    {
        public Season CurrentSeason { get; set; }
    }
}
