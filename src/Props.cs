/*
 * Plain record of a prop's name, availability, count and cost, plus five prop kinds.
 */
using UnityEngine;

public class Props  {

    public string propName;
    public bool isAvailable;

    public int propCounts;
    public int propCoast;

    public enum PROP_NAME
    {
        LIGHTING,
        SHOVEL,
        SNOW,
        MANGOFALL,
        QUAKE
    }
    
}
