/*
 * Casts a forward ray from the Player object every frame to find opponents and ground. For
 * non-robot vehicles the result is passed to EnemyVehicalControls as enter or exit calls.
 * isGroundedd reports whether the ray hit something tagged Ground.
 */
using UnityEngine;

public class PlayerRayController : MonoBehaviour {
    Vector3 getHit;
    public Vector3 offsets;
    public float chngPvt;
    public float length;
    public GameObject Player;
    RaycastHit hit;
    Vector3 initialPosition;
    float Distance;
    public bool isGroundedd;
    public bool IsRobot;
    public static Vector3 enemyPosition;
    // Use this for initialization
    void Awake()
    {
        if (!IsRobot)
        {
            // Non-robot setups use the sixth child (index 5) as the ray's source, so the child
            // order in the hierarchy matters.
            Player= transform.GetChild(5).gameObject;
        }
        initialPosition = transform.position;
    }
	void Start () 
    {
	    
	}
	
	// Update is called once per frame
	void Update ()
    {
        Vector3 fwd = Player.transform.TransformDirection(Vector3.forward);
        Debug.DrawRay(Player.transform.position + Player.transform.up * chngPvt, fwd * length, Color.red);
        // The ray starts chngPvt units up the Player's up axis and reaches length units ahead.
        if (Physics.Raycast(Player.transform.position + Player.transform.up * chngPvt, fwd, out hit, length))
        {
            // The name check skips hits on objects with the same name as this one. Any other hit,
            // or no hit at all, is passed on as an exit.
            if (((hit.collider.tag == "Robot") || (hit.collider.tag == "Palyer") || (hit.collider.tag == "EnemyCar")) && hit.transform.name != transform.name)
            {
                if (!IsRobot)
                {
                    GetComponent<EnemyVehicalControls>().OnTriggerEnter1(hit.collider);
                }
            }
            else
            {
                if (!IsRobot)
                {
                    GetComponent<EnemyVehicalControls>().OnTriggerExit1(hit.collider);
                }
            }

            if (hit.collider.tag == "Ground")
                {
                    isGroundedd = true;
                }
                else
                {
                    isGroundedd = false;
                }

            
        }
        else
        {
            if (!IsRobot)
            {
                GetComponent<EnemyVehicalControls>().OnTriggerExit1(GetComponent<Collider>());
            }
            isGroundedd = false;
        }
    }
    public Vector3 GetHitPoint()
    {

       return getHit;
    }


}
