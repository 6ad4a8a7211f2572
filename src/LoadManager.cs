/*
 * Loads a prefab by path through the asset load manager when it holds data for that path, or else
 * by a direct resource load.
 */
using UnityEngine;
using Engine;

public class LoadManager
{
    public static void LoadPrefab(string path, LoadOverCall callback = null, System.Object data = null)
    {
        if (AssetLoadManager.Instance.HasDicAssetData (path)) {
            new LoadPrefab (path, data, callback);
        } else {
            // On this branch the callback runs before this method returns.
            Object obj = ResourcesLoad.Load (path);
			if (callback != null) {
				callback (obj, data);
			}
        }
    }

    public static readonly string PATH_PREFAB_FISH = "Prefab/Pool/Fish/";
    public static readonly string PATH_PREFAB_POOL = "Prefab/Pool/";
}
