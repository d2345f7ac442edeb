/*
 * Draws editor gizmo lines that join the transforms under this object one after another, in
 * hierarchy order, to show a path.
 */
using UnityEngine;

public class PathShow : MonoBehaviour
{

    public Transform[] AllPaths;
    public Color Cgizmoz;
    void OnDrawGizmos()
    {
        AllPaths = transform.GetComponentsInChildren<Transform>();
        for (int i = 0; i < AllPaths.Length; i++)
        {
            // Index 0 is this object itself, so starting at 2 skips the line from it to the first
            // node.
            if (i > 1)
            {
                if (AllPaths[i] != transform)
                {
                    int preNode = i - 1;
                    Gizmos.DrawLine(AllPaths[preNode].position, AllPaths[i].position);
                }
            }

        }
    }
}
