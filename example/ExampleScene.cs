/*
 * Builds demo and test scenes for the stub engine and drives them. Make creates one tagged
 * GameObject at a world z, Run advances the engine by whole 0.02 s ticks, and Player and EnemyCar
 * assemble the player rig and an oncoming enemy car out of Make calls. Every object joins
 * Engine.objects when it is constructed, so it takes part in the next tick with no further setup.
 */
using UnityEngine;
using UnityEngine.UI;
using EVP;

public static class ExampleScene
{
    /// <summary>
    /// The position is set before the parent, and the parent setter keeps world position, so z
    /// stays a world value: a child made at z 32 under a parent at z 30 gets local z 2.
    /// </summary>
    public static GameObject Make(string name, string tag = "Untagged", float z = 0f, Transform parent = null)
    {
        GameObject go = new GameObject(name) { tag = tag };
        go.transform.position = new Vector3(0f, 0f, z);
        go.transform.parent = parent;
        return go;
    }

    /// <summary>
    /// Runs Math.Round(seconds / 0.02) ticks, so 0.5 gives 25 ticks and 1.1 gives 55; how much game
    /// time each tick adds still depends on Time.timeScale.
    /// </summary>
    public static void Run(float seconds)
    {
        for (int i = 0; i < System.Math.Round(seconds / .02f); i++)
            Engine.Tick();
    }

    public static PlayerManager Player()
    {
        GameObject camera = Make("Main Camera", "MainCamera");
        PlayerManager player = camera.AddComponent<PlayerManager>();
        GamPlayController gamPlay = camera.AddComponent<GamPlayController>();
        camera.AddComponent<VehicleCameraController>();
        gamPlay.GamePlay = Make("GamePlay");
        gamPlay.ControlsPanel = Make("ControlsPanel");
        gamPlay.ControlsPanel.SetActive(false);
        gamPlay.LimoLookAt = Make("LimoLookAt").transform;
        player.Car = Make("Car");
        player.Car.AddComponent<Rigidbody>();
        player.Car.AddComponent<VehicleControl>();
        player.Car.AddComponent<VehicleGUI>();
        player.Car.AddComponent<PlayerControl>().enabled = false;
        Make("Player1", "Untagged", 0f, player.Car.transform).AddComponent<Animation>();
        player.Robot = Make("Robot", "Robot", -5f);
        player.Robot.AddComponent<BoxCollider>();
        player.Robot.AddComponent<Animator>();
        // The robot is inactive, so the engine gives it no Awake, Start, updates or physics until
        // something activates it.
        player.Robot.SetActive(false);
        player.KickCol = Make("KickCol");
        player.PunchCol = Make("PunchCol");
        player.KickCol.AddComponent<BoxCollider>().enabled = false;
        player.PunchCol.AddComponent<BoxCollider>().enabled = false;
        player.CarTarget = Make("CarTarget").transform;
        player.CartargetFixedPosition = Make("CartargetFixedPosition").transform;
        player.RobotTarget = Make("RobotTarget").transform;
        player.CarControl = Make("CarControl");
        player.RobotControl = Make("RobotControl");
        player.RealRobotControl = Make("RealRobotControl");
        player.PlayerExplostion = Make("PlayerExplostion");
        player.healthbar = Make("HealthBar").AddComponent<Image>();
        player.Kick = Make("Kick").AddComponent<Button>();
        player.Punch = Make("Punch").AddComponent<Button>();
        return player;
    }

    public static GameObject EnemyCar()
    {
        GameObject enemy = Make("EnemyCar", "EnemyCar", 30f);
        for (int i = 0; i < 6; i++)
            Make("Part" + i, "Untagged", 32f, enemy.transform);
        // A 180° turn about y makes forward point along -z, toward the player rig near z 0. The
        // parts were attached first and follow the turn, so a part at local z 2 ends at world z
        // 28.
        enemy.transform.rotation = Quaternion.Euler(0f, 180f, 0f);
        enemy.AddComponent<PlayerRayController>().length = 20f;
        enemy.AddComponent<EnemyVehicalControls>();
        return enemy;
    }
}
