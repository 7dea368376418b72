/*
 * Keeps a cache of prefabs loaded from Resources by path and creates copies of them at a given
 * position with no rotation. getFX and loadFX share the one dictionary. getFX loads and caches a
 * prefab on first use, and loadFX lets a caller fill the cache ahead of time.
 */
using UnityEngine;
using System.Collections.Generic;

public class PFXManager
{

    Dictionary<string, GameObject> pfx_cache;

    public PFXManager()
    {
        pfx_cache = new Dictionary<string, GameObject>();
    }

    public GameObject getFX( string prefabLoc, Vector3 location )
    {
        GameObject fx = null;
        if (pfx_cache != null)
        {
            GameObject prefab = null;
            if (pfx_cache.ContainsKey(prefabLoc))
                prefab = pfx_cache[ prefabLoc ];

            if (prefab == null)
            {
                prefab = Resources.Load(prefabLoc) as GameObject;
                // A path that fails to load is not cached, so it is tried again on each call and
                // getFX returns null.
                if( prefab )
                    pfx_cache.Add(prefabLoc, prefab);
            }

            if (prefab != null)
                fx = Object.Instantiate(prefab, location, Quaternion.identity) as GameObject;
        }
        return fx;
    }

    /// <summary>
    /// A prefab passed in is stored under prefabLoc without loading anything, and an existing key
    /// is left unchanged.
    /// </summary>
    public void loadFX(string prefabLoc, GameObject prefab = null)
    {
        if (pfx_cache != null && !pfx_cache.ContainsKey(prefabLoc))
        {
            if( prefab == null ) 
                prefab = Resources.Load( prefabLoc ) as GameObject;
            if( prefab )
                pfx_cache.Add( prefabLoc, prefab );
        }
    }
}
