/*
 * Checks bullets in the stub engine. Each test builds a scene with Make, runs it for whole 0.02 s
 * ticks, and judges it by health values, destroyed bullets and spark clones. Bullets start at z 0
 * with 1×1×1 boxes and targets sit at z 5, so a hit needs the bullet past z 4, where the boxes
 * first overlap. Level number and player health are GlobalGameHandler statics that the tests set
 * and read directly.
 */
using UnityEngine;
using Xunit;
using static ExampleScene;

public class BulletTests : SceneTest
{
    /// <summary>
    /// Places a "Bullet" at (x, 0, 0) with a default unit BoxCollider added before T, so the
    /// collider comes first in the component list.
    /// </summary>
    static T Bullet<T>(float x = 0f) where T : Component, new()
    {
        GameObject bullet = Make("Bullet");
        bullet.transform.position = new Vector3(x, 0f, 0f);
        bullet.AddComponent<BoxCollider>();
        return bullet.AddComponent<T>();
    }

    /// <summary>
    /// Levels 0 and 1 expect the enemy to drop from 100 to 80, and levels 2 to 5 expect 90.
    /// </summary>
    [Theory]
    [InlineData(0, 80f)]
    [InlineData(1, 80f)]
    [InlineData(2, 90f)]
    [InlineData(3, 90f)]
    [InlineData(4, 90f)]
    [InlineData(5, 90f)]
    public void PlayerBulletHurtsAirEnemyByLevel(int level, float health)
    {
        GlobalGameHandler.LevelNo = level;
        GameObject enemy = Make("Enemy", "AirEnemy", 5f);
        EnemyHealthController enemyHealth = enemy.AddComponent<EnemyHealthController>();
        // Only the child "Wing" has a collider, while the health component and the AirEnemy tag
        // sit on the parent, so the hit on the child must reach the parent's health.
        Make("Wing", "Untagged", 5f, enemy.transform).AddComponent<BoxCollider>();
        MoveBullet bullet = Bullet<MoveBullet>();
        bullet.spark = Make("Spark", "Untagged", -100f);
        Run(1f);
        Assert.Equal(health, enemyHealth.healthValue);
        Assert.False(bullet.gameObject);
        // The spark template waits at z -100, so a clone past z 4 shows that the spark was spawned
        // at the hit point.
        Assert.Contains(Engine.objects, o => o.name == "Spark(Clone)" && o.transform.position.z > 4f);
    }

    /// <summary>
    /// Player health starts at 100: level 2 expects 99, level 3 expects 98, and levels 6 and 7
    /// expect 96.
    /// </summary>
    [Theory]
    [InlineData(2, 99f)]
    [InlineData(3, 98f)]
    [InlineData(6, 96f)]
    [InlineData(7, 96f)]
    public void EnemyBulletHurtsRobotByLevel(int level, float health)
    {
        GlobalGameHandler.LevelNo = level;
        Make("Robot", "Robot", 5f).AddComponent<BoxCollider>();
        MoveBulletEnemy bullet = Bullet<MoveBulletEnemy>();
        bullet.spark = Make("Spark", "Untagged", -100f);
        Run(1f);
        Assert.Equal(health, GlobalGameHandler.damage_player);
        Assert.False(bullet.gameObject);
        // Single demands exactly one spark clone, so one hit must not spawn sparks on later ticks.
        Assert.Single(Engine.objects, o => o.name == "Spark(Clone)" && o.transform.position.z > 4f);
    }

    [Fact]
    public void BulletsHittingAnythingElseAreOnlyDestroyed()
    {
        GameObject enemy = Make("Enemy", "Untagged", 5f);
        EnemyHealthController enemyHealth = enemy.AddComponent<EnemyHealthController>();
        Make("Wall", "Untagged", 5f, enemy.transform).AddComponent<BoxCollider>();
        GameObject wall = Make("Wall", "Untagged", 5f);
        wall.transform.position = new Vector3(15f, 0f, 5f);
        // An 11-wide wall at x 15 overlaps a unit box when |dx| < 6, so it catches the bullets at
        // x 10 and 20 but not the one at x 0, which meets the untagged enemy's child instead.
        wall.AddComponent<BoxCollider>().size = new Vector3(11f, 1f, 1f);
        MoveBullet bullet = Bullet<MoveBullet>();
        MoveBullet wallBullet = Bullet<MoveBullet>(10f);
        MoveBulletEnemy enemyBullet = Bullet<MoveBulletEnemy>(20f);
        Run(1f);
        Assert.False(bullet.gameObject || wallBullet.gameObject);
        Assert.False(enemyBullet.gameObject);
        Assert.Equal(100f, enemyHealth.healthValue);
        Assert.Equal(100f, GlobalGameHandler.damage_player);
    }

    [Fact]
    public void BulletsFlyForwardUntilTheirTimeRunsOut()
    {
        MoveBullet bullet = Bullet<MoveBullet>();
        MoveBulletEnemy enemyBullet = Bullet<MoveBulletEnemy>(10f);
        Run(1f);
        // After 50 ticks this expects about 10 units travelled by the player's bullet and 30 by
        // the enemy's, both within 0.1.
        Assert.Equal(10f, bullet.transform.position.z, .1f);
        Assert.Equal(30f, enemyBullet.transform.position.z, .1f);
        // At 10.1 s in total the enemy bullet must be gone while the player's still exists; by
        // 15.1 s the player's is gone as well.
        Run(9.1f);
        Assert.False(enemyBullet.gameObject);
        Assert.True(bullet.gameObject);
        Run(5f);
        Assert.False(bullet.gameObject);
    }
}
