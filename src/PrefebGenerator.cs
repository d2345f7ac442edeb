/*
 * Spawns a copy of Prefeb at its own position and rotation every GenerateTime seconds. timer
 * starts at 0, so the first copy comes on the first Update.
 */
using UnityEngine;

public class PrefebGenerator : MonoBehaviour
{
    public GameObject Prefeb;
    public float GenerateTime = 1f;
    float timer;

    void Update()
    {
        timer -= Time.deltaTime;
        if (timer <= 0)
        {
            Instantiate(Prefeb, transform.position, transform.rotation);
            timer = GenerateTime;
        }
    }
}
