/*
 * Puts one texture, loaded by picName through PicLoad, on the first material and shares that same
 * texture with every other material; UnusePic clears all the materials before PicLoad frees unused
 * assets.
 */
using UnityEngine;

public class MatUse: MonoBehaviour 
{
    public string picName;
    public Material[] mats;
    public PicLoad pic;

    public void UsedPic()
    {
        if(mats.Length>1)
        {
            mats[0].mainTexture = pic.ConfigReady(picName);
            for(int i=1;i<mats.Length;i++)
            {
                mats[i].mainTexture = mats[0].mainTexture;
            }
        }
        else
        {
            mats[0].mainTexture = pic.ConfigReady(picName);
        }
    }

    public void UnusePic()
    {
        foreach (Material M in mats)
            M.mainTexture = null;
        pic.Clear();
    }
}
