using System.Collections.Generic;
using UnityEngine;

namespace Engine
{
    public delegate void LoadOverCall(Object obj, System.Object data);

    public class AssetLoadData
    {
        public Object m_assetObject;
    }

    /// <summary>
    /// The cache of the assets it has loaded, by path.
    /// </summary>
    public class AssetLoadManager
    {
        public static AssetLoadManager Instance
        {
            get
            {
                return Util.Singleton<AssetLoadManager>.Instance;
            }
        }

        private Dictionary<string, AssetLoadData> m_dicAssetData = new Dictionary<string, AssetLoadData>();

        public bool HasDicAssetData(string path)
        {
            return m_dicAssetData.ContainsKey(path);
        }

        /// <summary>
        /// Hands the cached asset to callback, loading and caching it first when it is new.
        /// </summary>
        public void LoadAssetObject(string path, System.Action<AssetLoadData> callback)
        {
            AssetLoadData data;
            if (!m_dicAssetData.TryGetValue(path, out data))
            {
                data = new AssetLoadData();
                data.m_assetObject = ResourcesLoad.Load(path);
                m_dicAssetData[path] = data;
            }
            callback(data);
        }
    }
}
