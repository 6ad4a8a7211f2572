/*
 * Wraps one asset request: the constructor stores the callback and its data, then starts the load,
 * and the completion handler passes the loaded object along with that data.
 */
using UnityEngine;
using Engine;

public class LoadPrefab
{
    public LoadPrefab (string resPath, System.Object data = null, LoadOverCall callback = null)
    {
        m_onLoadOver = callback;
        m_callBackData = data;
        AssetLoadManager.Instance.LoadAssetObject (resPath, CallBackLoadPrefab);
    }

    public void CallBackLoadPrefab(AssetLoadData data)
    {
        // With no callback, the loaded object is not passed anywhere.
        if (m_onLoadOver != null) {
            m_onLoadOver (data.m_assetObject, m_callBackData);
        }
    }

    private LoadOverCall m_onLoadOver;
    private System.Object m_callBackData;
}
