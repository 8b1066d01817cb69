/*
 * Runs a level's countdown and its sequence of tasks. Update shows the remaining time rounded to
 * whole seconds and counts it down. After time runs out, it asks the UIManager for the video
 * popup, shows the times-up panel and hides the vehicle buttons. AssignNextTask moves to the next
 * task and hides all the others.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level : MonoBehaviour {
    public int TotalNoTask;
    private int localActiveTaskNo = -1;

    public GameObject[] TaskList;
    public GameObject FinalDestinationPanel;
    public Transform CarPosition;

    public Text TimeText;
    public float time = 10;
    UIManager ui_manager;

    public ParticleSystem SmokeParticleObj;
    public TweenRotation PaintDoorObj;
    public GameObject washingPanel;
    public TweenPosition tweenLifter;


    public Transform customerr;
    public Transform customer_2;
    public Transform Passenger_1;
    public Transform Passenger_2;

    public Transform carPos_Paint;
    public Transform carPos_wash;
    public Transform carPos_Lifter;
    public Transform carPos_Oil;
    public Transform carPos_Engine;

    public Transform carFinalPos_Deliver;

    public GameObject[] arrowPointer;
    // Use this for initialization
    void Start()
    {
        ui_manager = FindObjectOfType<UIManager>();
    }

    void Update()
    {
        if (time > 0)
        {
            // Mathf.Round shows 9.6 seconds as 10 and 9.4 as 9.
            TimeText.text = "Time Left:" + Mathf.Round(time);
            time -= Time.deltaTime;

        }
        // Nothing stops this branch, so these UIManager calls repeat every frame once time reaches
        // zero.
        if (time <= 0)
        {
            ui_manager.VideoPopUpDelay();
            ui_manager.timesup.SetActive(true);
            ui_manager.vehiclesBtn.SetActive(false);
        }

    }

    public void AssignNextTask()
    {
        localActiveTaskNo++;
        // The index starts at -1, so the first call shows TaskList[0]. It can go up to TotalNoTask
        // itself, so TaskList needs TotalNoTask + 1 entries for the last call.
        if (localActiveTaskNo <= TotalNoTask)
        {
            DisableAllTask();
            TaskList[localActiveTaskNo].SetActive(true);
        }
    }

    public void DisableAllTask()
    {
        for (int i = 0; i < TaskList.Length; i++)
        {
            TaskList[i].SetActive(false);
        }
    }


}
