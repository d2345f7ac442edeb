/*
 * Tests for the player's car and robot, the robot's movement buttons, an enemy car and the robot's
 * ground ray. Each test builds a scene through the ExampleScene helpers and advances simulated
 * time with Run. It then checks active flags, component state, animation state and positions.
 * SceneTest's constructor resets the shared static state before every test.
 */
using UnityEngine;
using EVP;
using Xunit;
using static ExampleScene;

public class RobotTests : SceneTest
{
    /// <summary>
    /// Builds the player and advances one 0.02-second step, so every test starts from the state
    /// after the first update.
    /// </summary>
    static PlayerManager Player()
    {
        PlayerManager player = ExampleScene.Player();
        Run(.02f);
        return player;
    }

    [Fact]
    public void PlayerStartsAsCarAndShowsItsHealth()
    {
        PlayerManager player = Player();
        Assert.True(player.Car.activeSelf && player.CarControl.activeSelf);
        Assert.False(player.RobotControl.activeSelf || player.RealRobotControl.activeSelf || player.PlayerExplostion.activeSelf);
        Assert.Equal(1f, player.healthbar.fillAmount);
        // SceneTest starts damage_player at 100, so 50 should halve the health bar (50 / 100 =
        // 0.5) without an explosion.
        GlobalGameHandler.damage_player = 50f;
        Run(.02f);
        Assert.Equal(.5f, player.healthbar.fillAmount);
        Assert.False(player.PlayerExplostion.activeSelf);
        // Dropping health to 5 must set off the explosion within one step.
        GlobalGameHandler.damage_player = 5f;
        Run(.02f);
        Assert.True(player.PlayerExplostion.activeSelf);
    }

    [Fact]
    public void CarFliesAndLandsAgain()
    {
        PlayerManager player = Player();
        Animation fly = player.Car.transform.FindChild("Player1").GetComponent<Animation>();
        Rigidbody body = player.Car.GetComponent<Rigidbody>();
        VehicleControl drive = player.Car.GetComponent<VehicleControl>();
        GameObject panel = player.GetComponent<GamPlayController>().ControlsPanel;
        // Checks the Fly animation speed and the body mass together. Gravity, driving, the vehicle
        // GUI and the car controls must be the opposite of on, while PlayerControl and the robot
        // controls match it.
        void Flying(bool on, float speed, float mass)
        {
            Assert.True(fly.IsPlaying("Fly"));
            Assert.Equal((speed, mass), (fly["Fly"].speed, body.mass));
            Assert.All(new[] { body.useGravity, drive.active, drive.enabled, player.Car.GetComponent<VehicleGUI>().enabled, player.CarControl.activeSelf }, b => Assert.Equal(!on, b));
            Assert.All(new[] { player.Car.GetComponent<PlayerControl>().enabled, player.RobotControl.activeSelf }, b => Assert.Equal(on, b));
        }
        // The first toggle takes off: Fly plays forward at 0.5 with mass 50, and the controls
        // panel appears.
        player.CarConvertFlyingMode();
        Flying(true, .5f, 50f);
        Assert.True(panel.activeSelf);
        // Hiding the panel here lets the third toggle show that the panel is not reactivated.
        panel.SetActive(false);
        // The second toggle lands: Fly plays in reverse at speed -1, mass returns to 5000, and
        // driving comes back.
        player.CarConvertFlyingMode();
        Flying(false, -1f, 5000f);
        player.CarConvertFlyingMode();
        Assert.False(panel.activeSelf);
    }

    [Fact]
    public void CarAndRobotTakeEachOthersPlace()
    {
        PlayerManager player = Player();
        VehicleCameraController camera = player.GetComponent<VehicleCameraController>();
        // Switching to the robot hides the car, places the robot at z 0, and points the camera at
        // the robot target and LimoLookAt.
        player.SetPostionRobot();
        Assert.Equal((false, true, 0f), (player.Car.activeSelf, player.Robot.activeSelf, player.Robot.transform.position.z));
        Assert.Same(player.RobotTarget, camera.target);
        Assert.Same(player.GetComponent<GamPlayController>().LimoLookAt, camera.targetFixedPosition);
        // The real robot controls appear only after about two seconds of simulated time.
        Run(2.1f);
        Assert.True(player.RealRobotControl.activeSelf);

        // The robot is moved to z 9 so the check below can show that the car takes the robot's
        // position, z 9.
        player.Robot.transform.position = new Vector3(0f, 0f, 9f);
        Run(.02f);
        player.SetPostionCar();
        Assert.Equal((true, false, 9f), (player.Car.activeSelf, player.Robot.activeSelf, player.Car.transform.position.z));
        Assert.Same(player.CarTarget, camera.target);
        Assert.Same(player.CartargetFixedPosition, camera.targetFixedPosition);
        Assert.True(player.CarControl.activeSelf);
    }

    [Theory]
    [InlineData(0, "Kick")]
    [InlineData(1, "Punch")]
    public void RobotKicksAndPunchesThenTheButtonsComeBack(int move, string state)
    {
        PlayerManager player = Player();
        // Move 0 uses the kick collider and 1 the punch collider; each InlineData pairs that index
        // with the expected Animator state.
        BoxCollider hit = (move == 0 ? player.KickCol : player.PunchCol).GetComponent<BoxCollider>();
        player.RobotKick(move);
        Assert.True(hit.enabled);
        Assert.Equal(state, player.Robot.GetComponent<Animator>().state);
        Assert.False(player.Kick.interactable || player.Punch.interactable);
        // After 1.6 seconds both buttons are usable again and the hit collider is off.
        Run(1.6f);
        Assert.True(player.Kick.interactable && player.Punch.interactable);
        Assert.False(hit.enabled);
    }

    [Fact]
    public void ButtonsMoveAndTurnTheRobot()
    {
        PlayerMovement movement = Make("Controls").AddComponent<PlayerMovement>();
        movement.Robot = Make("Robot");
        movement.Player = movement.Robot.AddComponent<Animator>();
        movement.speed = 5f;
        movement.turnSpeed = 90f;
        // While a button is held, the Animator must stay enabled, and releasing the button must
        // disable it.
        void Hold(System.Action<bool> button, float seconds)
        {
            button(true);
            Run(seconds);
            Assert.True(movement.Player.enabled);
            button(false);
            Assert.False(movement.Player.enabled);
        }
        // Traced with speed 5 and turnSpeed 90: 1 s forward reaches z 5, and 0.4 s back gives 5 -
        // 2 = 3. Then 90° right and 45° left leave a 45° heading, whose forward vector is (0.71,
        // 0, 0.71).
        Hold(movement.OnBtnForwardUp, 1f);
        Hold(movement.OnBtnReverseDown, .4f);
        Hold(movement.OnBtnRightDown, 1f);
        Hold(movement.OnBtnLeftDown, .5f);
        Assert.Equal(3f, movement.Robot.transform.position.z, .01f);
        Assert.Equal(.71f, movement.Robot.transform.forward.x, .01f);
        Assert.Equal(.71f, movement.Robot.transform.forward.z, .01f);
    }

    /// <summary>
    /// Places a tagged object with a box collider 10 units along z, in the path of the cars and
    /// rays under test.
    /// </summary>
    static GameObject Ahead(string name, string tag)
    {
        GameObject thing = Make(name, tag, 10f);
        thing.AddComponent<BoxCollider>();
        return thing;
    }

    [Fact]
    public void EnemyCarStopsForWhatIsAheadAndDrivesOnWhenClear()
    {
        // The car is held at z 30 while a Robot-tagged collider sits ahead. Once that collider is
        // inactive, z falls again. A second car at the same spot does not stop it within 0.1 s.
        GameObject car = EnemyCar();
        GameObject robot = Ahead("Robot", "Robot");
        Run(.5f);
        Assert.Equal(30f, car.transform.position.z);
        robot.SetActive(false);
        Run(.1f);
        Assert.True(car.transform.position.z < 30f);
        Ahead("EnemyCar", "EnemyCar");
        float z = car.transform.position.z;
        Run(.1f);
        Assert.True(car.transform.position.z < z);
    }

    [Fact]
    public void RobotRayOnlyTellsWhetherGroundIsAhead()
    {
        PlayerRayController ray = Make("Robot").AddComponent<PlayerRayController>();
        ray.IsRobot = true;
        ray.Player = ray.gameObject;
        // A length of 5 falls short of ground 10 units ahead, and 20 reaches it. Untagging the
        // ground clears the flag again.
        ray.length = 5f;
        GameObject ground = Ahead("Ground", "Ground");
        Run(.02f);
        Assert.False(ray.isGroundedd);
        ray.length = 20f;
        Run(.02f);
        Assert.True(ray.isGroundedd);
        ground.tag = "Untagged";
        Run(.02f);
        Assert.False(ray.isGroundedd);
    }
}
