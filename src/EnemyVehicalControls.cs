/*
 * Moves its object along its own forward at speed units per second until OnTriggerEnter1 sets
 * isStop; OnTriggerExit1 clears it again.
 */
using UnityEngine;

public class EnemyVehicalControls : MonoBehaviour
{
    public float speed = 10f;
    bool isStop;

    void Update()
    {
        if (!isStop)
            transform.Translate(Vector3.forward * speed * Time.deltaTime);
    }

    public void OnTriggerEnter1(Collider col)
    {
        isStop = true;
    }

    public void OnTriggerExit1(Collider col)
    {
        isStop = false;
    }
}
