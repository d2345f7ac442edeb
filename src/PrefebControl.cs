/*
 * Every GenerateTime seconds, swaps which PrefebGenerator is enabled: this object's or its
 * parent's. Start keeps the Inspector value in init for each reset, and the first swap enables
 * this object's generator.
 */
using UnityEngine;

public class PrefebControl : MonoBehaviour {
    public float GenerateTime;
    bool status;
    float init;
	// Use this for initialization
	void Start () {
        init = GenerateTime;
	}
	
	// Update is called once per frame
	void Update () {
       GenerateTime -= Time.deltaTime;
        if (GenerateTime <= 0)
        {
            status = !status;
            if (status)
            {
                transform.parent.gameObject.GetComponent<PrefebGenerator>().enabled = false;
                gameObject.GetComponent<PrefebGenerator>().enabled = true;
            }
            else
            {
                transform.parent.gameObject.GetComponent<PrefebGenerator>().enabled = true;
                gameObject.GetComponent<PrefebGenerator>().enabled = false;
            }
            // Time left over when a frame passes zero is dropped, so the timer restarts at the
            // full period.
            GenerateTime = init;

        }
	}
}
