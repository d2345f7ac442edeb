/*
 * Counts waypoints in the static WayCount, shared by all instances; each Level2Fun call adds one.
 */
using UnityEngine;

public class Level2controller : MonoBehaviour
{
    public static int WayCount;

    public void Level2Fun()
    {
        WayCount++;
    }
}
