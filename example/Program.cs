/*
 * Demo run: builds the player rig and the enemy car and ticks the engine. It then prints the enemy
 * car's z, the robot's z after SetPostionRobot, and player health after an enemy bullet starts at
 * z -10.
 */
using UnityEngine;
using static ExampleScene;

PlayerManager player = Player();
GameObject enemy = EnemyCar();
Run(.5f);
Debug.Log("Enemy car drives at the car, now at z " + enemy.transform.position.z);
player.SetPostionRobot();
Debug.Log("SetPostionRobot: the robot stands at z " + player.Robot.transform.position.z);
GameObject bullet = Make("EnemyBullet", "Untagged", -10f);
bullet.AddComponent<BoxCollider>();
bullet.AddComponent<MoveBulletEnemy>().spark = Make("Spark", "Untagged", -100f);
Run(1f);
Debug.Log("Enemy car stopped before the robot at z " + enemy.transform.position.z);
Debug.Log("Player health " + GlobalGameHandler.damage_player + ", health bar " + player.healthbar.fillAmount);
