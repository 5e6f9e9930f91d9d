using UnityEngine;

namespace Code.ScriptableObjects
{
    /// <summary>
    /// A season of the terrarium. Each season is one asset, and seasons are compared by reference.
    /// </summary>
    public class Season : ScriptableObject
    {
    }
}
