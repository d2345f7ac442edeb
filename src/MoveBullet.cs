/*
 * Moves a projectile along its forward axis each physics step. On collision with an enemy tagged
 * AirEnemy, it spawns a spark at the first contact and applies damage that depends on the level,
 * through the EnemyHealthController on the hit collider's parent. Every path through the collision
 * handler destroys the bullet, and Start removes it after 15 seconds if it hits nothing.
 */
using UnityEngine;

public class MoveBullet : MonoBehaviour
{
    public GameObject spark;
    public float movementSpeed = 10f;
    private void Start()
    {
        Destroy(gameObject, 15f);
    }
    void FixedUpdate()
    {
        // Inside FixedUpdate, Time.deltaTime returns the fixed timestep, so the bullet travels
        // movementSpeed units per second of game time.
        transform.position += transform.forward * Time.deltaTime * movementSpeed;

    }
    void OnCollisionEnter(Collision col)
    {
        // Colliders without a parent are dropped first, because the checks below read the parent's
        // name, tag and components.
        if (col.collider.transform.parent == null)
        {
            Destroy(gameObject);
            return;
        }
        Debug.Log("Player Bullet" + col.collider.gameObject.transform.parent.gameObject.name);
        if (col.collider.gameObject.transform.parent.gameObject.tag == "AirEnemy")
        {
            ContactPoint contact = col.contacts[0];
            // Turns the spark's up axis onto the surface normal at the first contact point.
            Quaternion rotation = Quaternion.FromToRotation(Vector3.up, contact.normal);
            Vector3 position = contact.point;
            Instantiate(spark, position, rotation);

            // Levels 0 and 1 take 20 health per hit and levels 2 to 5 take 10. Any other level
            // number changes no health, but the bullet is still destroyed.
            if (GlobalGameHandler.LevelNo == 0)
            {
                col.collider.gameObject.transform.parent.gameObject.GetComponent<EnemyHealthController>().healthValue -= 20;
            }
            else if (GlobalGameHandler.LevelNo == 1)
            {
                col.collider.gameObject.transform.parent.gameObject.GetComponent<EnemyHealthController>().healthValue -= 20;
            }
            else if (GlobalGameHandler.LevelNo == 2)
            {
                col.collider.gameObject.transform.parent.gameObject.GetComponent<EnemyHealthController>().healthValue -= 10;
            }
            else if (GlobalGameHandler.LevelNo == 3)
            {
                col.collider.gameObject.transform.parent.gameObject.GetComponent<EnemyHealthController>().healthValue -= 10;
            }
            else if (GlobalGameHandler.LevelNo == 4)
            {
                col.collider.gameObject.transform.parent.gameObject.GetComponent<EnemyHealthController>().healthValue -= 10;
            }
            else if (GlobalGameHandler.LevelNo == 5)
            {
                col.collider.gameObject.transform.parent.gameObject.GetComponent<EnemyHealthController>().healthValue -= 10;
            }

            Destroy(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }
}
