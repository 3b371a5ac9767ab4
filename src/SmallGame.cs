/*
 * Holds names for three hero slots and three prop slots.
 */
using UnityEngine;

public class SmallGame {

    public string[] slotHero = new string[3];
    public string[] slotProp = new string[3]; 

	void Start () {
	
	}
	
	void Update () {
	
	}
}
