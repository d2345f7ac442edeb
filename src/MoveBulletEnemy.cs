/*
 * Enemy projectile that moves forward every frame, removes itself after 10 seconds and is
 * destroyed on any collision. When the collider is tagged Robot, it spawns a spark at every
 * contact point and lowers the shared player health value by an amount that depends on the level.
 */
using UnityEngine;

public class MoveBulletEnemy : MonoBehaviour
{
    public GameObject spark;
    public float movementSpeed = 30f;
    void Start()
    {
        Destroy(gameObject, 10f);
    }

    // Update is called once per frame
    void Update()
    {
        transform.position += transform.forward * Time.deltaTime * movementSpeed;

    }
    void OnCollisionEnter(Collision col)
    {
        Debug.Log("Enemy Bullet" + col.collider.gameObject.tag);
        if (col.collider.CompareTag("Robot"))
        {
            foreach (ContactPoint contact in col.contacts)
            {
                Instantiate(spark, contact.point, Quaternion.identity);
            }
            // Levels of 2 or below cost 1 point and levels 3 to 5 cost 2. Level 6 and every other
            // value cost 4.
            if (GlobalGameHandler.LevelNo <= 2)
            {
                GlobalGameHandler.damage_player -= 1;
            }
            else if (GlobalGameHandler.LevelNo == 3 || GlobalGameHandler.LevelNo == 4 ||GlobalGameHandler.LevelNo == 5)
            {
                GlobalGameHandler.damage_player -= 2;
            }
            else if(GlobalGameHandler.LevelNo == 6)
            {
                GlobalGameHandler.damage_player -= 4  ;
            }
            else
            {
                GlobalGameHandler.damage_player -= 4;
            }
           
        }
        Destroy(gameObject);
    }
}
