/*
 * Loads a texture from a Resources path on demand and frees assets no longer referenced.
 */
using UnityEngine;

public class PicLoad : MonoBehaviour 
{
    public Texture ConfigReady(string name)//小地圖比較吃記憶體 必須做成路徑式
    {
        return (Resources.Load(name, typeof(Texture)) as Texture);
    }

    public void Clear()
    {
        Resources.UnloadUnusedAssets();
    }
}
