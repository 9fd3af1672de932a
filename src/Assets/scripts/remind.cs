using UnityEngine;

public class remind : MonoBehaviour
{
    /// <summary>
    /// 不被回收继续使用
    /// </summary>
    void Awake()
    {
        // Keeps this object alive across SceneManager.LoadScene, including restarts.
        DontDestroyOnLoad(this);    //脚本加载时 调用方法 设置对象不被销毁
    }
}
