/*
 * Plain record of a stage's number, pathNum, wave list and userMoney.
 */
using UnityEngine;
using System.Collections.Generic;

public class StageData  {

    public int number;
    public int pathNum;
    public List<int>  wave;

    public int userMoney;
}
