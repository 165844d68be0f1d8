/*
 * Gives global access to a single shared SpawnPoolsDict through Pools, and wraps GameObject
 * activation calls so pool code reaches them through one entry point.
 */
using UnityEngine;


#region PoolManager

namespace PathologicalGames
{
    public static class PoolManager
    {
        // All acess to SpawnPools must go through PoolManager.
        public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
    }

    // Utility functions that call Unity functions and all be safely called from outside the main thread.
    public static class PoolManagerUtils
    {
        internal static void SetActive(GameObject obj, bool state)
        {
            obj.SetActive(state);
        }

        internal static bool activeInHierarchy(GameObject obj)
        {
            return obj.activeInHierarchy;
        }
    }
}

#endregion
