/*
 * Prints a fixed debug message whenever another collider enters this trigger.
 */
using UnityEngine;

public class Triger : MonoBehaviour 
{
 
	void Start () 
    {
	
	}
	
	void Update () 
    {
	
	}

    void OnTriggerEnter(Collider other)
    {
        print("gkhsfjghf");
    } 
}
