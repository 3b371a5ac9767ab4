/*
 * Replays the store's staggered slide-in. ResetTween disables every tween, moves each object back
 * to its start position, then schedules Tween1 to Tween8 by name after the matching delayTime
 * entry; each of those enables and resets one tween. tweenList and delayTime need at least eight
 * entries each, since indices 0 to 7 are read directly.
 */
using UnityEngine;

public class StoreTweenControl : MonoBehaviour {

    public TweenPosition[] tweenList;

    public float[] delayTime;

    public void ResetTween() {
        GetComponent<EscapeSet>().SetMethod();
        foreach (TweenPosition t in tweenList) {
            t.enabled = false;
            t.transform.localPosition = t.from;
        }
        
        Invoke("Tween1",delayTime[0]);
        Invoke("Tween2", delayTime[1]);
        Invoke("Tween3", delayTime[2]);
        Invoke("Tween4", delayTime[3]);
        Invoke("Tween5", delayTime[4]);
        Invoke("Tween6", delayTime[5]);
        Invoke("Tween7", delayTime[6]);
        Invoke("Tween8", delayTime[7]);
    }

    void Tween1()
    {
        tweenList[0].enabled = true;
        tweenList[0].Reset();
    }
    void Tween2()
    {
        tweenList[1].enabled = true;
        tweenList[1].Reset();
    }
    void Tween3()
    {
        tweenList[2].enabled = true;
        tweenList[2].Reset();
    }
    void Tween4()
    {
        tweenList[3].enabled = true;
        tweenList[3].Reset();
    }
    void Tween5()
    {
        tweenList[4].enabled = true;
        tweenList[4].Reset();
    }
    void Tween6()
    {
        tweenList[5].enabled = true;
        tweenList[5].Reset();
    }
    void Tween7()
    {
        tweenList[6].enabled = true;
        tweenList[6].Reset();
    }
    void Tween8()
    {
        tweenList[7].enabled = true;
        tweenList[7].Reset();
    }
}
