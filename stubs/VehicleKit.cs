// Stand-in for the vehicle kit's driving (VehicleControl), HUD (VehicleGUI) and flying (PlayerControl) components.
using UnityEngine;

public class VehicleControl : MonoBehaviour
{
    public bool active = true;
}

public class VehicleGUI : MonoBehaviour
{
}

public class PlayerControl : MonoBehaviour
{
}
