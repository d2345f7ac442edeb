/*
 * Handles jumping from the keyboard or buttons and cycles the camera for a character. A jump press
 * sets the static isJump flag. The next unpaused Update starts the Jump clip and sets isUp, and
 * from the following frame the CharacterController is turned off while the object is pushed along
 * local -Z. Releasing the jump starts a coroutine that waits for the clip's length, then returns
 * to idle and clears both flags.
 */
using UnityEngine;
using System.Collections;

public class PlayeManager : MonoBehaviour
{
    public static bool isJump;
    public Material SecondDog;
    bool isUp;
    int CamValue;
    Vector3 MoveDir = Vector3.zero;
    public float speed = 6f;
    public float gravity = 20f;
    public float jumpSpeed = 8f;

    void Start()
    {
        isJump = false;
        // From level 3 on, the skinned mesh on the polySurface1 child uses the SecondDog material.
        if (GlobalGameHandler.LevelNo >= 3)
        {
            transform.FindChild("polySurface1").GetComponent<SkinnedMeshRenderer>().material = SecondDog;
        }
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.K))
        {
            Debug.Log("Change Camera");
            ChangeCameraFun();
        }
        if (Input.GetKeyDown(KeyCode.J))
        {
            isJump = true;
            Debug.Log("jump");
        }
        if (Input.GetKeyUp(KeyCode.J))
        {
            StartCoroutine(JumpWait());
            Debug.Log("jumpFalse");
        }

        if (isJump && isUp)
        {
            GetComponent<CharacterController>().enabled = false;
            // With a time scale of 0 the object stays still. Otherwise it moves a fixed 1.4 units
            // per frame.
            if (Time.timeScale != 0f)
                transform.Translate(0f, 0f, -1.4f);
            else
                transform.Translate(0f, 0f, 0f);
        }
        else
        {
            GetComponent<CharacterController>().enabled = true;
        }

        if (isJump && !GlobalGameHandler.LevelPauseFlag && !isUp)
        {
            isUp = true;
            Debug.Log("Jump");
            transform.GetComponent<Animation>().CrossFade("Jump", 0.4f, PlayMode.StopAll);
            transform.GetComponent<Animation>().wrapMode = WrapMode.Once;
        }
    }

    IEnumerator JumpWait()
    {
        yield return new WaitForSeconds(transform.GetComponent<Animation>()["Jump"].length);
        GetComponent<Animation>().CrossFade("idle");
        isJump = false;
        isUp = false;
        Debug.Log("IsJump false");
    }

    IEnumerator Waiting()
    {
        yield return new WaitForSeconds(0.001f);
        CharacterController controller = GetComponent<CharacterController>();
        if (controller.isGrounded)
        {
            MoveDir = Vector3.down;
            MoveDir *= speed;
            MoveDir.y = jumpSpeed;
            controller.Move(MoveDir * Time.deltaTime);
        }
        Debug.Log("Controller Move");
    }

    /// <summary>
    /// Lets a UI button set the jump flag directly, in place of the J key.
    /// </summary>
    public void OnJumpPress(bool isJumpArgu)
    {
        isJump = isJumpArgu;
    }

    public void OnJumpRelease()
    {
        StartCoroutine(JumpWait());
    }

    public void ChangeCameraFun()
    {
        // Cycles through 0, 1, 2 and back to 0, so the first press from 0 sends ChangeTarget1. The
        // message goes to the camera object and its ancestors.
        CamValue++;
        if (CamValue >= 3)
            CamValue = 0;

        if (CamValue == 0)
            GameObject.FindWithTag("MainCamera").SendMessageUpwards("ChangeTarget0");
        else if (CamValue == 1)
            GameObject.FindWithTag("MainCamera").SendMessageUpwards("ChangeTarget1");
        else if (CamValue == 2)
            GameObject.FindWithTag("MainCamera").SendMessageUpwards("ChangeTarget2");
    }
}
