/*
 * Checks the dog-race level scripts: waypoint counting, the finish line for the rival and for the
 * player, a trigger flag, gizmo path lines, and the dog's view switching and jump. Each test
 * builds objects with Make, drives them with Run or Input presses, and reads back animation names,
 * active flags, positions and static counters. Two default unit boxes touch only when their
 * centres are less than one unit apart on every axis, so objects placed at the same point overlap
 * from the first tick.
 */
using UnityEngine;
using EVP;
using Xunit;
using static ExampleScene;

public class DogLevelTests : SceneTest
{
    static GameObject Runner(string tag)
    {
        GameObject runner = Make(tag, tag);
        runner.AddComponent<BoxCollider>();
        runner.AddComponent<Animation>();
        return runner;
    }

    static GamPlayController MainCamera()
    {
        GameObject camera = Make("Main Camera", "MainCamera", -10f);
        camera.AddComponent<VehicleCameraController>();
        GamPlayController gamPlay = camera.AddComponent<GamPlayController>();
        gamPlay.GamePlay = Make("GamePlay");
        gamPlay.CameraTargets = new[] { Make("View0").transform, Make("View1").transform, Make("View2").transform };
        return gamPlay;
    }

    /// <summary>
    /// Sets LevelNo to 1 and puts a trigger at z 5. The fireworks object starts active, and the
    /// tests expect it inactive unless the player finishes successfully.
    /// </summary>
    static GameObject Finish()
    {
        GlobalGameHandler.LevelNo = 1;
        GameObject finish = Make("Finish", "Untagged", 5f);
        finish.AddComponent<BoxCollider>().isTrigger = true;
        GameObject fireworks = Make("Fireworks");
        finish.AddComponent<OnTriggerController>().fireworks = new[] { fireworks };
        return fireworks;
    }

    [Fact]
    public void PlayerPassingAWayPointCountsIt()
    {
        GameObject level = Make("Level");
        level.AddComponent<Level2controller>();
        // The waypoint sits two levels below the object holding Level2controller, and the player
        // runner starts at the same origin, so they overlap from the first physics step.
        GameObject wayPoint = Make("WayPoint", "WayPoint", 0f, Make("WayPoints", "Untagged", 0f, level.transform).transform);
        wayPoint.AddComponent<BoxCollider>().isTrigger = true;
        wayPoint.AddComponent<OnTriggerController>().fireworks = new GameObject[0];
        Runner("Player");
        Run(.1f);
        // Five ticks send one OnTriggerEnter and then OnTriggerStay messages, and the count must
        // still be exactly one.
        Assert.Equal(1, Level2controller.WayCount);
    }

    [Fact]
    public void RivalDogAtTheFinishStopsAndTheLevelIsOver()
    {
        GameObject fireworks = Finish();
        GameObject rival = Runner("RacingCar");
        rival.AddComponent<hoMove>();
        rival.AddComponent<RaceController>();
        // At z 4 the rival is exactly one unit from the finish, which the >= test treats as no
        // overlap. hoMove moves it 0.1 per tick after the first physics step, so it enters on the
        // second tick.
        rival.transform.position = new Vector3(0f, 0f, 4f);
        Run(1f);
        Assert.False(fireworks.activeSelf);
        Assert.Equal(0f, rival.GetComponent<hoMove>().speed);
        Assert.False(rival.GetComponent<RaceController>().enabled);
        Assert.True(rival.GetComponent<Animation>().IsPlaying("idle2"));
        Assert.False(GlobalGameHandler.LevelOverFlag);
        // LevelOverFlag is still false after 1 s and must be true by 2.1 s in total, so it is set
        // with a delay after the rival arrives.
        Run(1.1f);
        Assert.True(GlobalGameHandler.LevelOverFlag);
    }

    /// <summary>
    /// Exactly 13 counted waypoints make the finish a success, and 12 does not.
    /// </summary>
    [Theory]
    [InlineData(13, true)]
    [InlineData(12, false)]
    public void PlayerFinishesWithThirteenWayPoints(int wayCount, bool success)
    {
        Level2controller.WayCount = wayCount;
        GamPlayController gamPlay = MainCamera();
        GameObject fireworks = Finish();
        GameObject dog = Runner("Player");
        // Placed on the finish at z 5, so the trigger fires on the first tick.
        dog.transform.position = new Vector3(0f, 0f, 5f);
        Run(2f);
        Assert.Equal(success, fireworks.activeSelf);
        Assert.Equal(!success, gamPlay.GamePlay.activeSelf);
        Assert.Equal(success, dog.GetComponent<Animation>().IsPlaying("idle"));
        Assert.False(GlobalGameHandler.LevelSuccessFlag);
        // LevelSuccessFlag is still false at 2 s and must match success by 5.1 s in total.
        Run(3.1f);
        Assert.Equal(success, GlobalGameHandler.LevelSuccessFlag);
    }

    [Fact]
    public void TriggerL4IsOnWhileAColliderStays()
    {
        GameObject area = Make("Wash");
        area.AddComponent<BoxCollider>().isTrigger = true;
        OnTriggerL4 trigger = area.AddComponent<OnTriggerL4>();
        GameObject car = Make("Car");
        car.AddComponent<BoxCollider>();
        Run(.1f);
        Assert.True(trigger.isTrigger);
        // Moving the car five units away ends the overlap, so the next step sends OnTriggerExit to
        // both objects.
        car.transform.position = new Vector3(0f, 0f, 5f);
        Run(.1f);
        Assert.False(trigger.isTrigger);
    }

    [Fact]
    public void PathShowDrawsALineBetweenSuccessiveNodes()
    {
        GameObject path = Make("Path");
        path.AddComponent<PathShow>();
        Make("Node0", "Untagged", 1f, path.transform);
        Make("Node1", "Untagged", 2f, path.transform);
        Make("Node2", "Untagged", 3f, path.transform);
        // Sends OnDrawGizmos with no tick run first, so no Awake or Start has happened. The lines
        // must join the children in the order they were added: z 1 to 2, then 2 to 3.
        Engine.DrawGizmos();
        Assert.Equal(new[] { (1f, 2f), (2f, 3f) }, Gizmos.lines.ConvertAll(l => (l.from.z, l.to.z)));
    }

    static PlayeManager Dog()
    {
        GameObject dog = Make("Dog", "Player");
        dog.AddComponent<CharacterController>();
        // The indexer creates the "Jump" state on first use, which gives it a length of 0.5 s.
        dog.AddComponent<Animation>()["Jump"].length = .5f;
        Make("polySurface1", "Untagged", 0f, dog.transform).AddComponent<SkinnedMeshRenderer>();
        return dog.AddComponent<PlayeManager>();
    }

    [Fact]
    public void DogChangesViewAndJumps()
    {
        GlobalGameHandler.LevelNo = 3;
        GamPlayController gamPlay = MainCamera();
        PlayeManager dog = Dog();
        dog.SecondDog = new Material();
        // One tick runs Awake and Start; at LevelNo 3 the child renderer must then hold SecondDog.
        Run(.02f);
        Assert.Same(dog.SecondDog, dog.transform.FindChild("polySurface1").GetComponent<SkinnedMeshRenderer>().material);
        foreach (int view in new[] { 1, 2, 0 })
        {
            // A press counts as down only during the next tick, so each one-tick run sees exactly
            // one K and moves to view 1, then 2, then back to 0.
            Input.Press(KeyCode.K);
            Run(.02f);
            Assert.Same(gamPlay.CameraTargets[view], gamPlay.GetComponent<VehicleCameraController>().target);
        }
        Input.Press(KeyCode.J);
        // Three ticks after J, Jump must be playing, the CharacterController must be off, and z
        // must be about -2.8.
        Run(.06f);
        Assert.True(dog.GetComponent<Animation>().IsPlaying("Jump"));
        Assert.False(dog.GetComponent<CharacterController>().enabled);
        Assert.Equal(-2.8f, dog.transform.position.z, .01f);
        Input.Release(KeyCode.J);
        // Thirty ticks, longer than the 0.5 s Jump, after which the dog must be back to idle with
        // its controller on.
        Run(.6f);
        Assert.True(dog.GetComponent<Animation>().IsPlaying("idle"));
        Assert.True(dog.GetComponent<CharacterController>().enabled);
    }

    [Fact]
    public void DogDoesNotJumpWhilePausedNorMoveWhileTimeStands()
    {
        PlayeManager dog = Dog();
        Run(.02f);
        GlobalGameHandler.LevelPauseFlag = true;
        // Pressed while paused, so five ticks must not start the jump.
        dog.OnJumpPress(true);
        Run(.1f);
        Assert.False(dog.GetComponent<Animation>().IsPlaying("Jump"));
        GlobalGameHandler.LevelPauseFlag = false;
        // With timeScale 0, deltaTime is 0, so the pending jump may start but no time-scaled move
        // changes z.
        Time.timeScale = 0f;
        Run(.1f);
        Assert.True(dog.GetComponent<Animation>().IsPlaying("Jump"));
        Assert.Equal(0f, dog.transform.position.z);
    }
}
