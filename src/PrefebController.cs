using UnityEngine;

public class PrefebController : MonoBehaviour {
    public float speed=.5f;
	// Use this for initialization
	void Start () {
        Destroy(gameObject, 25f);
	}
	// Update is called once per frame
	void Update ()
    {
        // speed changes by the right axis's tilt each frame. A level right axis leaves it
        // unchanged.
        speed -= transform.right.y;
        transform.position -= transform.right * Time.deltaTime * speed;

    }
}
