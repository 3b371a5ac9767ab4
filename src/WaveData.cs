/*
 * Plain record of a wave's name, time, boss count and order, level, and money.
 */
using UnityEngine;
using System.Collections.Generic;

public class WaveData  {
    
    public string waveName;
    public int time;
    public int bossNum;
    public List<int> bossSequence;
    public int defaultBossLevel;
    public int money;
}
