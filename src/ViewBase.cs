/*
 * Gives each view type T one shared instance: OpenView instantiates the prefab at path and adds a
 * T, whose Awake records itself in _instance and sets Exists; later calls only reactivate that
 * instance.
 */
using UnityEngine;

public class ViewBase<T> : MonoBehaviour where T : ViewBase<T>
{
    static T _instance;
    public static T Instance
    {
        get
        {
            return _instance;
        }
    }
    //是否存在
    public static bool Exists { get; private set; }



    protected static GameObject prefGo;
    public static void OpenView(string path)
    {
        if (Instance == null)
        {
            // If the prefab already carries a T, the added one finds _instance set in its Awake
            // and throws.
            prefGo = Instantiate(ResourcesLoad.Load<GameObject>(path));

           
            //执行添加脚本
            //因为脚本默认会继承MonoBehivour并且动态添加，如果有构造函数的话，会报错
            prefGo.AddComponent<T>();
        }
        else
        {
            if (!Instance.gameObject.activeSelf)
            {
                Instance.gameObject.SetActive(true);
            }
        }
    }
    protected virtual void Awake()
    {
        //当前脚本初始化的时候做一个赋值操作
        if (_instance == null)
        {
            //赋值
            _instance = (T)this;
            Exists = true;
        }
        else if (_instance != this)
        {
             Debug.Log(_instance);
            throw new System.InvalidOperationException(
                "Can't have two instances of a view");
        }
 
    }
}
