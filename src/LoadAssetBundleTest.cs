/*
 * Loads every sprite from a named asset bundle and adds them to a caller's list, as a coroutine
 * that the caller must start.
 */
using UnityEngine;
using UnityEngine.Networking;
using System.Collections;
using System.Collections.Generic;

public class LoadAssetBundleTest : MonoBehaviour {
    public static LoadAssetBundleTest instants;
    string pathUrl;
    private void Awake()
    {
        instants = this;
    }
    void Start ()
    {
        // On Android this path addresses the assets folder inside the APK, where StreamingAssets
        // files are packed; LoadPic needs Start to have run first.
        pathUrl = "jar:file://" + Application.dataPath + "!/assets/";

    }

    public IEnumerator LoadPic(string _name, List<Sprite> _destList, bool _isReverse = false)
    {
        Debug.Log(" 开始加载  " + _name);

        string mUrl = pathUrl + _name;
        UnityWebRequest request = UnityWebRequestAssetBundle.GetAssetBundle(mUrl);
        yield return request.SendWebRequest();
        AssetBundle ab = (request.downloadHandler as DownloadHandlerAssetBundle).assetBundle;
        request.Dispose();
        // If the bundle fails to load, the list is left unchanged and nothing is reported.
        if (ab == null)
        {
            yield break;
        }
        Sprite[] temp = ab.LoadAllAssets<Sprite>();
        for (int i = 0; i < temp.Length; i++)
        {
            Instantiate(temp[i]);
            // Reverse mode inserts each sprite at the front, so the sprites end up in reverse load
            // order ahead of the existing entries.
            if (_isReverse)
            {
                _destList.Insert(0, temp[i]);
            }
            else
            {
                _destList.Add(temp[i]);
            }
            Debug.Log("正在添加");
        }
        // The sprites taken stay loaded; the bundle is released so the same name can load again.
        ab.Unload(false);
        
        
    }
}
