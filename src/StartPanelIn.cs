/*
 * Plays the panel's entry animation, then calls SetMethod on the attached EscapeSet.
 */
using UnityEngine;

public class StartPanelIn : MonoBehaviour {
    public Animation _usedAnim;
    
    void StartPanelInProg()
    {
        _usedAnim.Play();
        GetComponent<EscapeSet>().SetMethod();
    }
}
