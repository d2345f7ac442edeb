/*
 * Trigger volume that drives level progress through static flags on GlobalGameHandler. A volume
 * tagged WayPoint passes each Player entry to the Level2controller two levels up the hierarchy.
 * Otherwise, and only in level 1, a RacingCar that arrives is stopped and the level fails 2
 * seconds later. The Player arriving after at least 13 waypoints turns on the fireworks,
 * deactivates the GamePlay object on the main camera's GamPlayController and marks success after a
 * delay.
 */
using UnityEngine;
using System.Collections;

public class OnTriggerController : MonoBehaviour {
    public GameObject[] fireworks;
    bool isok;

    // Use this for initialization
    void Start () {
        foreach (GameObject go in fireworks)
        { go.SetActive(false); }
    }

    // Update is called once per frame
    void Update ()
    {
        Debug.Log("countttttt " + Level2controller.WayCount);
    }
    void OnTriggerEnter(Collider col)
    {
        if (transform.CompareTag("WayPoint"))
        {
            if (col.gameObject.CompareTag("Player"))
            {
                // This object's grandparent must carry a Level2controller. Level2Fun runs on every
                // Player entry.
                transform.parent.parent.gameObject.GetComponent<Level2controller>().Level2Fun();
            }
        }
        else if (GlobalGameHandler.LevelNo == 1)
        {
            if (col.gameObject.CompareTag("RacingCar"))
            {
                // Stops the car, turns off its race logic and plays its idle clip before the
                // failure flag is raised.
                col.gameObject.GetComponent<hoMove>().ChangeSpeed(0);
                col.gameObject.GetComponent<RaceController>().enabled = false;
                col.gameObject.GetComponent<Animation>().CrossFade("idle2");
                StartCoroutine(waitForLevelFail());
                Debug.Log("Dog Race");
            }
            else if (col.gameObject.CompareTag("Player"))
            {
                if (Level2controller.WayCount >= 13)
                {
                    foreach (GameObject go in fireworks)
                    { go.SetActive(true); }
                    StartCoroutine(waitForLevelSuccess());
                    GameObject.FindWithTag("MainCamera").GetComponent<GamPlayController>().GamePlay.SetActive(false);
                    col.gameObject.GetComponent<Animation>().Play("idle");
                }
            }
        }
    }
    IEnumerator waitForLevelSuccess()
    {
        if (GlobalGameHandler.LevelNo == 1)
        {
            yield return new WaitForSeconds(5f);
            GlobalGameHandler.LevelSuccessFlag = true;
        }
        else
        {
            yield return new WaitForSeconds(2f);
            GlobalGameHandler.LevelSuccessFlag = true;
        }
    }
    IEnumerator waitForLevelFail()
    {
        yield return new WaitForSeconds(2f);
        GlobalGameHandler.LevelOverFlag = true;
    }
}
