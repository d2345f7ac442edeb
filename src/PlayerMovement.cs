/*
 * Moves the robot with on-screen buttons. Each button handler stores a press or a release in one
 * of four flags. Update turns the held flags into movement along the robot's local forward axis
 * and turning about its vertical axis, scaled by deltaTime each frame, and turns on the Player
 * animator whenever any flag is set.
 */
using UnityEngine;
using System.Collections;

public class PlayerMovement : MonoBehaviour {
    public Animator Player;
    public GameObject Robot;

    public float speed, turnSpeed,tyreSpeed;

    public bool Forward,LeftRotate,RightRotate,Reverse;
	// Use this for initialization
	void Start ()
    {
        
	
	}
	
	// Update is called once per frame
	void Update ()
    {

        if (Forward)
        {
           
            Player.GetComponent<Animator>().enabled = true;
            Robot.transform.Translate(Vector3.forward * speed * Time.deltaTime);
            
        }
        if (Reverse)
        {
            Player.GetComponent<Animator>().enabled = true;
            // When Forward and Reverse are both held, the two moves cancel out.
            Robot.transform.Translate(Vector3.forward *- speed * Time.deltaTime);
            
        }
        if (LeftRotate)
        {
           
            Player.GetComponent<Animator>().enabled = true;
            // A negative turn goes left, and a turnSpeed of 90 turns a quarter circle per second.
            Robot.transform.Rotate(0,  -turnSpeed * Time.deltaTime, 0);

        }

        if (RightRotate)
        {
           
            Player.GetComponent<Animator>().enabled = true;
            Robot.transform.Rotate(0, turnSpeed * Time.deltaTime, 0);
            
        }
        
       
    }
  
    public void OnBtnForwardUp(bool Fwd)
    {
        
        
        Forward = Fwd;
        if (!Forward)
        {
            // Releasing any button turns off the animator even if another button is still held.
            // The next Update turns it back on because that button's flag is still set.
            Player.GetComponent<Animator>().enabled = false;
        }
    }
    public void OnBtnReverseDown(bool Rev)
    {
        if (Rev)
        {
        
            Reverse = true;
        }
        if (!Rev)
        {
            Reverse = false;  
            Player.GetComponent<Animator>().enabled = false;
        }

    }
    public void OnBtnRightDown(bool Right)
    {
        if (Right)
        {
          
            RightRotate = true;

        }
        // Releasing a turn button also turns off root motion, and no handler here turns it back
        // on.
        if (!Right)
        {
            RightRotate = false;
            Player.GetComponent<Animator>().enabled = false;
            Player.GetComponent<Animator>().applyRootMotion = false;

        }
         
    }
    public void OnBtnLeftDown(bool Left)
    {
        if (Left)
        {
          
            LeftRotate = true;

        }
        if (!Left)
        {
            LeftRotate = false;
            Player.GetComponent<Animator>().enabled = false;
            Player.GetComponent<Animator>().applyRootMotion = false;

        }

    }
    IEnumerator ForwardWait()
    {
        yield return new WaitForSeconds(.3f);
        Player.GetComponent<Animator>().Play("ForwardRelease");
        Forward = false;
    }
}
