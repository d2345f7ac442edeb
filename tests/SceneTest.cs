/*
 * Base class for the scene tests: its constructor resets the engine and the static game flags, and
 * test parallelization is disabled.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class SceneTest
{
    protected SceneTest()
    {
        Engine.Reset();
        GlobalGameHandler.LevelNo = 0;
        GlobalGameHandler.damage_player = 100f;
        GlobalGameHandler.LevelSuccessFlag = GlobalGameHandler.LevelOverFlag = GlobalGameHandler.LevelPauseFlag = false;
        Level2controller.WayCount = 0;
    }
}
