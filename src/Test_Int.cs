/*
 * Logs lookups from two fixed 2D arrays once at start.
 */
using UnityEngine;

public class Test_Int : MonoBehaviour {

    public int[,] intarray = new int[4,4] { { 1 , 2,3 ,4},{ 3, 4 ,5,6 },{5,6,7,8 },{ 7, 8, 9, 10 } };
    public string[,] strarray = new string[,] {{"abc","def","ghi","jkl" }, { "hai", "hello", "how", "you" } };

    void Start () {
        // intarray[3,3] is 10 and intarray[0,3] is 4, and multiplication binds before string
        // joining, so both integer logs print 40. strarray[1,2] is how, and OutputStr joins hai
        // and hello with a space.
        Debug.Log("**** INT :::: " + intarray[3,3] * intarray[0,3]);
        Debug.Log("**** STR :::: " + strarray[1,2]);
        OutputInt(intarray[3,3], intarray[0,3]);
        OutputStr(strarray[1, 0], strarray[1, 1]);
    }

    public void OutputInt(int a, int b)
    {
        Debug.Log("---- Multiplication Res :::: " + a * b);
    }
    public void OutputStr(string a, string b)
    {
        Debug.Log("---- Addition Res :::: " + a + " " + b);
    }

}
