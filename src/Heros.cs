/*
 * Plain record of a hero's name, maxLevel and whether it is available.
 */
using UnityEngine;

public class Heros   {
    public string heroName;
    public int maxLevel;
    public bool isAvailable;
	
}
