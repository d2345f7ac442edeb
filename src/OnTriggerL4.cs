/*
 * Keeps isTrigger true while any collider stays in this trigger and clears it on any exit.
 */
using UnityEngine;
using System.Collections;

public class OnTriggerL4 : MonoBehaviour {
    bool isHit;
    public bool isTrigger;
	// Use this for initialization
	void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    void OnTriggerEnter(Collider col)
    {
        
    }
    void OnTriggerStay(Collider col)
    {
        isTrigger = true;
    }
    void OnTriggerExit(Collider col)
    {
        
        {
            // If one of several colliders leaves, the flag stays false until the next stay step
            // sets it again.
            isTrigger = false;
        }


    }
    IEnumerator waitForWash()
    {
        yield return new WaitForSeconds(8f);

        
    }
}
