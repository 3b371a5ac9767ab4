/*
 * Groups MatUse components into a play set and a menu set, so each set's textures can be loaded or
 * released together.
 */
using UnityEngine;

public class ManagerMem : MonoBehaviour 
{
    public MatUse[] playPics;
	public MatUse[] MenuPics;

    public void PlayPicsLoad()
    {
        foreach (MatUse MU in playPics)
            MU.UsedPic();
       
    }
    public void PlayPicsUnload()
    {
        foreach (MatUse MU in playPics)
            MU.UnusePic();

    }

	public void MenuPicsLoad()
    {
        foreach (MatUse MU in MenuPics)
            MU.UsedPic();
    }
    public void MenuPicsUnload()
    {
        foreach (MatUse MU in MenuPics)
            MU.UnusePic();
    }


}
