// Stand-in for Simple Waypoint System's walker (hoMove): moves its object forward at its speed.
using UnityEngine;

public class hoMove : MonoBehaviour
{
    public float speed = 5f;

    void Update()
    {
        transform.Translate(Vector3.forward * speed * Time.deltaTime);
    }

    public void ChangeSpeed(float value)
    {
        speed = value;
    }
}
