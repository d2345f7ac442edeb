using UnityEngine;
using UnityEngine.UI;
using EVP;

GameObject Make(string name, float z = 0f, Transform parent = null)
{
    GameObject go = new GameObject(name);
    go.transform.position = new Vector3(0f, 0f, z);
    go.transform.parent = parent;
    return go;
}

GameObject car = Make("Car");
car.AddComponent<Rigidbody>();
car.AddComponent<VehicleControl>();
car.AddComponent<VehicleGUI>();
car.AddComponent<PlayerControl>();
Make("Player1", 0f, car.transform).AddComponent<Animation>();
GameObject robot = Make("Robot");
robot.tag = "Robot";
robot.AddComponent<BoxCollider>();
robot.AddComponent<Animator>();
robot.SetActive(false);

GameObject camera = Make("Main Camera");
camera.tag = "MainCamera";
PlayerManager player = camera.AddComponent<PlayerManager>();
GamPlayController gamPlay = camera.AddComponent<GamPlayController>();
camera.AddComponent<VehicleCameraController>().target = car.transform;
gamPlay.GamePlay = Make("GamePlay");
gamPlay.ControlsPanel = Make("ControlsPanel");
player.Car = car;
player.Robot = robot;
player.KickCol = Make("KickCol", 1f, robot.transform);
player.PunchCol = Make("PunchCol", 1f, robot.transform);
player.KickCol.AddComponent<BoxCollider>().enabled = false;
player.PunchCol.AddComponent<BoxCollider>().enabled = false;
player.CarTarget = car.transform;
player.RobotTarget = robot.transform;
player.CarControl = Make("CarControl");
player.RobotControl = Make("RobotControl");
player.RealRobotControl = Make("RealRobotControl");
player.PlayerExplostion = Make("PlayerExplostion");
player.healthbar = Make("HealthBar").AddComponent<Image>();
player.Kick = Make("Kick").AddComponent<Button>();
player.Punch = Make("Punch").AddComponent<Button>();

GameObject enemy = Make("EnemyCar", 30f);
for (int i = 0; i < 6; i++)
    Make("Part" + i, 32f, enemy.transform);
enemy.transform.rotation = Quaternion.Euler(0f, 180f, 0f);
enemy.AddComponent<PlayerRayController>().length = 20f;
enemy.AddComponent<EnemyVehicalControls>();

void Run(float seconds)
{
    for (float t = 0f; t < seconds; t += .02f)
        Engine.Tick();
}

Run(.5f);
Debug.Log("Enemy car drives at the car, now at z " + enemy.transform.position.z);
player.SetPostionRobot();
Debug.Log("SetPostionRobot: the robot stands at " + robot.transform.position);
GameObject bullet = Make("EnemyBullet", -10f);
bullet.AddComponent<BoxCollider>();
bullet.AddComponent<MoveBulletEnemy>().spark = Make("Spark", -100f);
Run(1f);
Debug.Log("Enemy car stopped before the robot at z " + enemy.transform.position.z);
Debug.Log("Player health " + GlobalGameHandler.damage_player + ", health bar " + player.healthbar.fillAmount);
