/*
 * Points the VehicleCameraController on this same object at one of several preset transforms, and
 * shows ControlsPanel on request.
 */
using UnityEngine;
using EVP;

public class GamPlayController : MonoBehaviour
{
    public GameObject GamePlay, ControlsPanel;
    public Transform[] CameraTargets;
    public Transform LimoTarget, LimoLookAt;

    public void ControlsPanels()
    {
        ControlsPanel.SetActive(true);
    }

    void ChangeTarget0()
    {
        // This needs a VehicleCameraController on this object and a non-empty CameraTargets, or it
        // throws; ChangeTarget1 and ChangeTarget2 need two and three entries.
        GetComponent<VehicleCameraController>().target = CameraTargets[0];
    }

    void ChangeTarget1()
    {
        GetComponent<VehicleCameraController>().target = CameraTargets[1];
    }

    void ChangeTarget2()
    {
        GetComponent<VehicleCameraController>().target = CameraTargets[2];
    }

    void ChangeTargetLimo1()
    {
        GetComponent<VehicleCameraController>().target = LimoTarget;
    }

    void ChangeLimoLookAt1()
    {
        GetComponent<VehicleCameraController>().targetFixedPosition = LimoLookAt;
    }
}
