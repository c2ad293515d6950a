/*
 * Show loads the TaShanPanel prefab from Resources and instantiates it under the UI root with a
 * reset transform; its close button destroys it. There is no instance guard, so each call adds
 * another panel.
 */
using UnityEngine;
using Demo.Lib;

public class TaShanShouJi : MonoBehaviour
{
    public GameObject buttonClose;

    // Use this for initialization
    void Start()
    {
        UIEventListener.Get(buttonClose).onClick = close;
    }

    void close(GameObject go)
    {
        Destroy(this.gameObject);
    }

    public static void Show()
    {
        GameObject instance = GameObject.Instantiate(Resources.Load<GameObject>("TaShanWangBa/TaShanPanel")).gameObject;
        instance.transform.parent = GOManager.getOne().Get("UI Root/Resolution").transform;
        instance.transform.localPosition = Vector3.zero;
        instance.transform.localScale = Vector3.one;
        instance.transform.localEulerAngles = Vector3.zero;
    }
}
