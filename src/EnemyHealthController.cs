/*
 * Holds an enemy's health as a public field starting at 100; nothing here changes it.
 */
using UnityEngine;

public class EnemyHealthController : MonoBehaviour
{
    public float healthValue = 100f;
}
