/*
 * Switches the player between a car, which can also toggle a flight mode, and a robot, and keeps
 * the camera, the on-screen controls and the health display in step. On each unpaused GameStart
 * frame, Update records where both bodies are and how they are turned, so a form switch places the
 * new body where the other one was. Health comes from the static damage_player and is read as a
 * percentage for the health bar. The robot's kick and punch briefly turn on hit colliders and lock
 * both buttons.
 */
using UnityEngine;
using System.Collections;
using EVP;
using UnityEngine.UI;
using HutongGames.PlayMaker;
using System.Collections.Generic;

public class PlayerManager : MonoBehaviour
{
    public GameObject Car, Robot, PunchCol, KickCol;
    public Transform CartargetFixedPosition, CarTarget, RobottargetFixedPosition, RobotTarget;
    public GameObject CarControl, RobotControl, PlayerExplostion;
    public GameObject RealRobotControl;
    private Vector3 Carpos, RobotPos;
    private Quaternion CarRotation, RobotRotation;
    private bool isFlying;
    public Image healthbar;
    public Button Kick, Punch;
    private bool isOver; 
    private bool isFirstTime;
    /// <summary>
    /// Sets the starting state: the car and its controls are shown, the robot controls are hidden
    /// and the health bar is full. isFlying starts true, which here means the car is on the ground
    /// and the next toggle enters flight.
    /// </summary>
    void Awake()
    {
        PlayerExplostion.SetActive(false);
        Car.SetActive(true);
        CarControl.SetActive(true);
        RobotControl.SetActive(false);
        RealRobotControl.SetActive(false);
        
        healthbar.fillAmount = 1f;
        GlobalGameHandler.gameState = GlobalGameHandler.GameState.GameStart;
        isFlying = true;

}

	void Start ()
    {
        Carpos = Car.transform.position;
        CarRotation = Car.transform.rotation;
    } 

// Update is called once per frame
void Update () {
        if (!GlobalGameHandler.LevelPauseFlag)
            if (GlobalGameHandler.gameState == GlobalGameHandler.GameState.GameStart)
            {
                Carpos = Car.transform.position;
                RobotPos = Robot.transform.position;
                CarRotation = Car.transform.rotation;
                RobotRotation = Robot.transform.rotation;
                try
                {
                    // A value of 100 fills the bar, and 40 shows it at 0.4. Any exception from
                    // this assignment is swallowed.
                    healthbar.fillAmount = GlobalGameHandler.damage_player * .01f;
                }
                catch { }

                // isOver makes the explosion fire once when the value falls to 5. At zero or below
                // both checks pass in the same frame, so on every such frame the explosion is
                // turned on again and waitForHand starts again.
                if ((GlobalGameHandler.damage_player <= 5) && !isOver)
                {
                    isOver = true;
                    PlayerExplostion.SetActive(true);
                }
                if ((GlobalGameHandler.damage_player <= 0) && isOver)
                {
                    isOver = false;
                    StartCoroutine(waitForHand());

                }
            }
    }
    public void CarConvertFlyingMode()
    {
      
        // Entering flight: the Fly clip gets speed 0.5 and starts from its end time. The rigidbody
        // loses gravity and drag and its mass drops to 50, and the ground driving scripts are
        // turned off in favour of PlayerControl.
        if (isFlying)
        {
            Car.transform.FindChild("Player1").GetComponent<Animation>()["Fly"].speed = .5f;
            Car.transform.FindChild("Player1").GetComponent<Animation>()["Fly"].time = Car.transform.FindChild("Player1").GetComponent<Animation>()["Fly"].length;
            Car.transform.FindChild("Player1").GetComponent<Animation>().Play("Fly");

            Car.GetComponent<Rigidbody>().useGravity = false;
            Car.GetComponent<Rigidbody>().mass = 50f;
            Car.GetComponent<Rigidbody>().drag = 0f;
            Car.GetComponent<Rigidbody>().angularDrag = 0f;
            Car.GetComponent<VehicleControl>().active = false;
            Car.GetComponent<VehicleControl>().enabled = false;
            Car.GetComponent<VehicleGUI>().enabled = false;
            Car.GetComponent<PlayerControl>().enabled = true;
           
            isFlying = false;

            RobotControl.SetActive(true);
            CarControl.SetActive(false);

            // The control panel setup on GamPlayController runs only on the first entry into
            // flight.
            if (!isFirstTime)
            {
                GetComponent<GamPlayController>().ControlsPanels();
                isFirstTime = true;
            }
        }
        else
        {
           
            // Landing: speed -1 from the clip's end plays Fly backwards, and mass 5000, small drag
            // and gravity bring back the driving setup.
            Car.transform.FindChild("Player1").GetComponent<Animation>()["Fly"].speed = -1f;
            Car.transform.FindChild("Player1").GetComponent<Animation>()["Fly"].time = Car.transform.FindChild("Player1").GetComponent<Animation>()["Fly"].length;
            Car.transform.FindChild("Player1").GetComponent<Animation>().Play("Fly");

            Car.GetComponent<Rigidbody>().mass = 5000f;
            Car.GetComponent<Rigidbody>().drag = 0.01f;
            Car.GetComponent<Rigidbody>().angularDrag = 0.05f;
            Car.GetComponent<Rigidbody>().useGravity = true;
            Car.GetComponent<VehicleControl>().enabled = true;
            Car.GetComponent<VehicleControl>().active = true;
            Car.GetComponent<VehicleGUI>().enabled = true;
            Car.GetComponent<PlayerControl>().enabled = false;
            isFlying = true;

            RobotControl.SetActive(false);
            CarControl.SetActive(true);
        }
    }
    public void SetPostionCar()
    {
        GetComponent<EVP.VehicleCameraController>().target = CarTarget;
        GetComponent<EVP.VehicleCameraController>().targetFixedPosition = CartargetFixedPosition;
        GetComponent<EVP.VehicleCameraController>().smoothFollowSettings.distance = 14;
        GetComponent<EVP.VehicleCameraController>().smoothFollowSettings.height = 6.5f;
        GetComponent<EVP.VehicleCameraController>().smoothFollowSettings.rotationDamping = 3f;
        Robot.SetActive(false);
        Car.SetActive(true);

        // Puts the car where Update last recorded the robot. CarControl is shown now and set
        // active again 2 seconds later by WaitForControl.
        Car.transform.position = RobotPos;
        Car.transform.rotation = RobotRotation;
        CarControl.SetActive(true);
        RobotControl.SetActive(false);
        StartCoroutine(WaitForControl(true));
    }
    public void SetPostionRobot()
    {
      
        Car.SetActive(false);
        Robot.SetActive(true);
        CarControl.SetActive(false);
        RealRobotControl.SetActive(true);

        // The robot takes the car's last recorded place and rotation. The camera is aimed at
        // RobotTarget with a higher, looser follow. RealRobotControl is turned on now and again 2
        // seconds later.
        Robot.transform.position = Carpos;
        Robot.transform.rotation = CarRotation;
        // These messages reach only the components on this GameObject. By default, SendMessage
        // reports an error if none of them handles the method.
        gameObject.SendMessage("ChangeTargetLimo1");
        gameObject.SendMessage("ChangeLimoLookAt1");
        GetComponent<EVP.VehicleCameraController>().enabled = true;
        GetComponent<EVP.VehicleCameraController>().target = RobotTarget;
        GetComponent<EVP.VehicleCameraController>().smoothFollowSettings.rotationDamping = 1f;
        GetComponent<EVP.VehicleCameraController>().smoothFollowSettings.distance = 14.37f;
        GetComponent<EVP.VehicleCameraController>().smoothFollowSettings.height = 10.1f;
        GetComponent<EVP.VehicleCameraController>().smoothFollowSettings.viewHeightRatio = .8f;
        GetComponent<EVP.VehicleCameraController>().smoothFollowSettings.followVelocity = false;
        StartCoroutine(WaitForControl(false));
    }
    IEnumerator WaitForControl(bool isCar1)
    {
        yield return new WaitForSeconds(2f);
        if (isCar1)
            CarControl.SetActive(true);
        else
            RealRobotControl.SetActive(true);
    }
    IEnumerator waitForHand()
    {
        yield return new WaitForSeconds(5f);
    }
    /// <summary>
    /// An argument of 0 kicks and any other value punches. Both buttons stay disabled until
    /// waitforKick, 1.5 seconds later, turns them back on and switches both hit colliders off
    /// again.
    /// </summary>
    public void RobotKick(int i)
    {
        if (i == 0)
        {//Kick
            KickCol.GetComponent<BoxCollider>().enabled = true;
            Robot.GetComponent<Animator>().Play("Kick");

        }
        else
        { //Punch
            PunchCol.GetComponent<BoxCollider>().enabled = true;
            Robot.GetComponent<Animator>().Play("Punch");
        }
        Kick.interactable = false;
        Punch.interactable = false;
        StartCoroutine(waitforKick());
    }
    IEnumerator waitforKick()
    {
        yield return new WaitForSeconds(1.5f);
        Kick.interactable = true;
        Punch.interactable = true;
        KickCol.GetComponent<BoxCollider>().enabled = false;
        PunchCol.GetComponent<BoxCollider>().enabled = false;
    }
}
