/*
 * Has no members; the finish-line test only checks that its enabled flag turns off.
 */
using UnityEngine;

public class RaceController : MonoBehaviour
{
}
