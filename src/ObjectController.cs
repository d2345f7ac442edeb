/*
 * Activates every object in obj once, when the component starts.
 */
using UnityEngine;

public class ObjectController : MonoBehaviour
{
    public GameObject[] obj;
    void Start()
    {
        foreach (GameObject go in obj)
        {
            go.SetActive(true);
        }
    }
    void Update()
    {
    }
}
