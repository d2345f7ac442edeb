/*
 * Tests for spawning: ObjectController activating hidden objects, two prefab generators
 * alternating under PrefebControl, and a spawned prefab's motion and lifetime.
 */
using UnityEngine;
using Xunit;
using static ExampleScene;

public class SpawnTests : SceneTest
{
    [Fact]
    public void ObjectControllerShowsItsObjects()
    {
        GameObject hidden = Make("Hidden");
        hidden.SetActive(false);
        Make("Controller").AddComponent<ObjectController>().obj = new[] { hidden };
        Run(.02f);
        Assert.True(hidden.activeSelf);
    }

    [Fact]
    public void GeneratorsTakeTurnsSpawning()
    {
        // The template rock sits at z -100, so a clone found at z 0 or z 10 must come from a
        // generator.
        GameObject rock = Make("Rock", "Untagged", -100f);
        GameObject outer = Make("Outer");
        PrefebGenerator outerGenerator = outer.AddComponent<PrefebGenerator>();
        GameObject inner = Make("Inner", "Untagged", 10f, outer.transform);
        PrefebGenerator innerGenerator = inner.AddComponent<PrefebGenerator>();
        outerGenerator.Prefeb = innerGenerator.Prefeb = rock;
        innerGenerator.enabled = false;
        inner.AddComponent<PrefebControl>().GenerateTime = 1f;
        // Within 0.9 s the outer generator spawns at its own z of 0. Once GenerateTime of 1 s has
        // passed, PrefebControl swaps the generators and the inner one spawns at z 10. After
        // another second they swap back.
        Run(.9f);
        Assert.Contains(Engine.objects, o => o.name == "Rock(Clone)" && o.transform.position.z == 0f);
        Run(.2f);
        Assert.False(outerGenerator.enabled);
        Assert.True(innerGenerator.enabled);
        Assert.Contains(Engine.objects, o => o.name == "Rock(Clone)" && o.transform.position.z == 10f);
        Run(1f);
        Assert.True(outerGenerator.enabled);
        Assert.False(innerGenerator.enabled);
    }

    [Fact]
    public void PrefabSlidesFasterAsItTiltsAndIsGoneAfter25Seconds()
    {
        PrefebController flat = Make("Flat").AddComponent<PrefebController>();
        PrefebController tilted = Make("Tilted").AddComponent<PrefebController>();
        tilted.transform.rotation = Quaternion.Euler(0f, 0f, -30f);
        Run(1f);
        // The flat prefab drifts 0.5 units toward negative x in one second, while a -30° tilt
        // raises the speed to 25.5 and lifts the prefab upward.
        Assert.Equal(-.5f, flat.transform.position.x, .01f);
        Assert.Equal(25.5f, tilted.speed, .01f);
        Assert.True(tilted.transform.position.y > 0f);
        // After 25.1 s in total both objects are destroyed, and a destroyed Unity object evaluates
        // to false.
        Run(24.1f);
        Assert.False(flat.gameObject || tilted.gameObject);
    }
}
