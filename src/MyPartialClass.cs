/*
 * Declares Test1, which logs the given integer, and a fixed 3-by-2 integer table.
 */
using UnityEngine;

public partial class MyPartialClass : MonoBehaviour {

    int[,] intarry = new int[,] { { 1, 2 }, { 2, 4 }, { 1, 3 } };
    public void Test1(int val)
    {
        Debug.Log("---- P1 ::::" + val);
    }
}
