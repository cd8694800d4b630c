/*
 * Declares Test2 on MyPartialClass, which logs the given integer with a fixed prefix.
 */
using UnityEngine;

public partial class MyPartialClass : MonoBehaviour {

	public void Test2(int val)
    {
        Debug.Log("---- P2 ::::" + val);
    }
}
