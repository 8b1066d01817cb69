/*
 * Runs the player car's side of a pickup-and-drop-off level. Trigger and collision callbacks react
 * to named rings and tagged objects, Update fills a progress bar while the car stays in a yellow
 * ring and moves walking customers, and Invoke chains called by method name sequence each pickup
 * and the final drop-off. A filled bar freezes the car; then Delay or DelayForCustomer_2 walks a
 * customer toward it, fades the screen, parents the customer under CustomerParent and shows a
 * seated passenger. The Movementchk flags, followCounter, target and localArrowCounter are shared
 * between these callbacks and the timed methods. Start must run after LevelManager has set
 * currlevel, since it reads the level's customers and arrow list.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerController : MonoBehaviour 
{

    UIManager ui_manager;
    SoundController soundController;
    LevelManager levelManager;

    public GameObject starParticlesEffect;

    CharacterBehaviour charactercontrol; 
    public UnityEngine.UI.Image progressbarchild;
    public GameObject progressbarparent;

    /// <summary>
    /// Set while the car sits in the ring named YellowRing_Paint. Update grows the bar and, when it
    /// is full, starts the first customer's pickup through Delay. It is cleared on leaving the ring
    /// or once the bar fills.
    /// </summary>
    bool isprogressbarstart;
    /// <summary>
    /// Same role for the ring named YellowRing, which leads to DelayForCustomer_2 and the second
    /// customer.
    /// </summary>
    bool isprogressbarstart_2;

    ScreenFaderSB Sf;

    public Transform CustomerParent;

    public Transform customer;
    public Transform customer2;

    public Transform Pasnger1;
    public Transform Pasnger2;

    VehicleCamera vehicleCamera;
    /// <summary>
    /// 0 until the first progress bar fills, then 1. PaintGate animates the camera only while it is
    /// 0, and WashGate only once it is 1.
    /// </summary>
    int followCounter = 0;

    bool isParkingStart = false;

    //Movement check
    bool Movementchk;
    bool Movementchk2;
    bool Movementchk3;
    bool Movementchk4;

    // Pointer
    public GameObject target; // arrow must look at this object 
    public GameObject arrowPointer;
    /// <summary>
    /// Index into currlevel.arrowPointer of the current pointer target. It starts at 0 and each
    /// pickup in Delay or DelayForCustomer_2 advances it by one, so after two pickups the arrow
    /// aims at arrowPointer[2] and the list needs that many entries.
    /// </summary>
    [HideInInspector]
    public int localArrowCounter;

    void Awake() 
    {
    }


    void Start () 
    {
        localArrowCounter = 0;
        ui_manager      = FindObjectOfType<UIManager>();
        levelManager    = FindObjectOfType<LevelManager>();
        vehicleCamera   = FindObjectOfType<VehicleCamera>();
        soundController = FindObjectOfType<SoundController>();
        Sf              = FindObjectOfType<ScreenFaderSB>();
        // Each customer or passenger reference is taken from the level only when the level sets
        // it; otherwise the Inspector value is kept.
        if (levelManager.currlevel.customerr != null)
        {
            customer = levelManager.currlevel.customerr.transform;
        }
        
        if (levelManager.currlevel.customer_2 != null)
        {
            customer2 = levelManager.currlevel.customer_2.transform;
        }

        if (levelManager.currlevel.Passenger_1 != null)
        {
            Pasnger1 = levelManager.currlevel.Passenger_1.transform;
        }

        if (levelManager.currlevel.Passenger_2 != null)
        {
            Pasnger2 = levelManager.currlevel.Passenger_2.transform;
        }
        // this is pointer  portion
        if (target == null)
        {
            // An Inspector-assigned target wins; otherwise the arrow starts at the level's first
            // pointer object.
            target = levelManager.currlevel.arrowPointer[localArrowCounter].gameObject;
        }

        Movementchk = false;
        Movementchk2 = false;
        Movementchk3 = false;
        Movementchk4 = false;
    }



    void Update() 
    {

        if (isprogressbarstart)
        {   
            // Grows by 0.01 per rendered frame rather than per second, so the bar takes roughly
            // 100 frames to fill. Image clamps fillAmount to 0..1, so it settles at exactly 1,
            // which OnTriggerStay tests with ==.
            progressbarchild.fillAmount += 0.01f;
            if(progressbarchild.fillAmount >= 1)
            {

                // Once the bar is full, every input is zeroed and the car is made kinematic so it
                // cannot drift while the customer walks over. The pickup starts one second later
                // through Invoke by method name, so renaming Delay breaks it without a compile
                // error. Clearing target stops the arrow turning until Delay picks the next
                // pointer.
                isprogressbarstart = false;
                isParkingStart = true;
                ui_manager.TaskTimerShow();
                vehicleCamera.CarAccelForward(0);
                vehicleCamera.CarAccelBack(0);
                vehicleCamera.CarSteer(0);
                this.gameObject.GetComponent<VehicleControl>().speed = 0;
                this.gameObject.GetComponent<Rigidbody>().isKinematic = true;
                Invoke("Delay",1);
                followCounter = 1;
                target = null;
            }
        }

        if (isprogressbarstart_2)
        {   
            progressbarchild.fillAmount += 0.01f;
            if(progressbarchild.fillAmount >= 1)
            {
                // Mirror of the block above for the YellowRing bar, ending in DelayForCustomer_2.
                isParkingStart = true;
                ui_manager.TaskTimerShow();
                vehicleCamera.CarAccelForward(0);
                vehicleCamera.CarAccelBack(0);
                vehicleCamera.CarSteer(0);
                this.gameObject.GetComponent<VehicleControl>().speed = 0;
                this.gameObject.GetComponent<Rigidbody>().isKinematic = true;
                Invoke("DelayForCustomer_2",1);
                followCounter = 1;
                target = null;
                isprogressbarstart_2 = false;

            }
        }

         // this is the pointer portion
        if(target != null)
        {
            // rotate the object to face our target 

            arrowPointer.transform.LookAt(target.transform);


        }

       
        // Only one of these walkers moves per frame; Movementchk takes priority over Movementchk2,
        // then Movementchk3. The second customer leaving at the destination (Movementchk4) walks
        // beside the first.
        if (Movementchk == true)
        {
            // Translate defaults to local space, so the customer walks along its own forward axis
            // at one unit per second.
            customer.transform.Translate(Vector3.forward * Time.deltaTime);

            print("Movementchk is load");
        }

        else if (Movementchk2 == true)
        {
            print("Movementchk2 is down");
            customer.transform.Translate(Vector3.forward * Time.deltaTime);
        }

        else  if(Movementchk3 == true)
        {
            customer2.transform.Translate(Vector3.forward * Time.deltaTime);
            print("Movementchk3 is load");
        }

        if (Movementchk4 == true)
        {
            customer2.transform.Translate(Vector3.forward * Time.deltaTime);
        }

    }

    /// <summary>
    /// Touching anything tagged Hurdles ends the run. The bar is hidden, the crash UI and video
    /// popup appear and the car is frozen. Crash sounds and an ad call fire, and all audio is
    /// paused 3.5 seconds later in SoundRemoveDelay.
    /// </summary>
    void OnCollisionEnter(Collision coll)
    {
        if (coll.gameObject.tag.Equals("Hurdles"))
        {
            progressbarparent.SetActive(false);
            ui_manager                                 = FindObjectOfType<UIManager>();
            ui_manager.VideoPopUpDelay();
            this.gameObject.GetComponent<Rigidbody>().isKinematic = true;
            vehicleCamera.isEndingPoint = true;
            ui_manager.crashedImg.SetActive(true);
            ui_manager.vehiclesBtn.SetActive(false);
            if(soundController != null)
            {
                soundController.CarCrashSoundPlay();
                soundController.CrashSound(); 
            }
            if(IntegrationManager.Instance != null)
            {
                IntegrationManager.Instance.SpecialAdsCalling();
            }
            // GameObject.Find only returns active objects, so this needs an active object named
            // Sounds in the scene.
            GameObject.Find ("Sounds").gameObject.SetActive(false);
            Invoke("SoundRemoveDelay",3.5f);

        }
    }

    void DelayResetCam()
    {
        vehicleCamera.isEndingPoint = false;
    }

    /// <summary>
    /// Pauses and mutes every AudioSource through the global AudioListener. SoundController.Awake
    /// sets both back when a scene containing it loads.
    /// </summary>
    void SoundRemoveDelay()
    {
        AudioListener.pause   = true;
        AudioListener.volume  = 0;  
    }

    /// <summary>
    /// The name checks form one else-if chain, so at most one ring branch runs. The tag checks
    /// below are separate ifs and can also match the same collider.
    /// </summary>
    void OnTriggerEnter(Collider coll)
    {      

        // The bar only fills while the car stays inside; OnTriggerExit hides it and resets the
        // fill to 0.
        if(coll.gameObject.name.Equals("YellowRing_Paint"))// Progress Bar
        {
            progressbarparent.SetActive(true);
            isprogressbarstart = true;
        }

        else if(coll.gameObject.name.Equals("YellowRing"))// Progress Bar
        {
            progressbarparent.SetActive(true);
            isprogressbarstart_2 = true;
        }

        else if (coll.gameObject.name.Equals("YellowRing_Washing"))
        {
            // Washing has no progress bar. The car stops at once, the washing panel opens and the
            // ring is removed after 0.2 seconds.
            ui_manager.TaskTimerShow();
            this.gameObject.GetComponent<VehicleControl>().speed = 0;
            levelManager.currlevel.washingPanel.SetActive(true);
            this.gameObject.GetComponent<Rigidbody>().isKinematic = true;
            target = null;         
            Destroy(coll.gameObject,0.2f);
        }

        else if (coll.gameObject.name.Equals("YellowRing_Lifter"))
        {
            ui_manager.TaskTimerShow();
            // Parenting the car to the lifter tween makes it ride the tween, and OnTriggerExit
            // removes the parent again. The camera is held in its ending mode for 3 seconds, until
            // DelayResetCam.
            this.gameObject.transform.parent = levelManager.currlevel.tweenLifter.transform;
            levelManager.currlevel.tweenLifter.enabled = true;
            levelManager.currlevel.tweenLifter.PlayForward(); 
            this.gameObject.GetComponent<Rigidbody>().isKinematic = true;
            vehicleCamera.isEndingPoint = true;
            Invoke("DelayResetCam",3);
            target = null;         
            Destroy(coll.gameObject,0.2f);
            
        }

        else if (coll.gameObject.name.Equals("YellowRing_Oil"))
        {
            ui_manager.TaskTimerShow();
            this.gameObject.GetComponent<VehicleControl>().speed = 0;
            this.gameObject.GetComponent<Rigidbody>().isKinematic = true;

            // Copies the marker's local position and rotation into the car's local ones, so the
            // car lands on the marker only if both sit under equivalent parents.
            this.gameObject.transform.localPosition = levelManager.currlevel.carPos_Oil.localPosition;
            this.gameObject.transform.localEulerAngles = levelManager.currlevel.carPos_Oil.localEulerAngles;
            target = null;  
            Destroy(coll.gameObject,0.2f);
        }

        else if (coll.gameObject.name.Equals("YellowRing_Engine"))
        {
            ui_manager.TaskTimerShow();
            this.gameObject.GetComponent<VehicleControl>().speed = 0;
            this.gameObject.GetComponent<Rigidbody>().isKinematic = true;
            this.gameObject.transform.localPosition = levelManager.currlevel.carPos_Engine.localPosition;
            this.gameObject.transform.localEulerAngles = levelManager.currlevel.carPos_Engine.localEulerAngles;
            target = null;       
            Destroy(coll.gameObject,0.2f);
        }


        // Opens the paint door tween on entry; OnTriggerExit plays it in reverse.
        if(coll.gameObject.tag.Equals("PaintGate"))
        {
            levelManager.currlevel.PaintDoorObj.enabled = true;
            levelManager.currlevel.PaintDoorObj.PlayForward();
            if(followCounter == 0)
            {
                vehicleCamera.isAnimate = true;
            }
            
            else
            {
                vehicleCamera.isAnimate = false;               
            }
        }

        

        if (coll.gameObject.tag.Equals("WashGate"))	
        {
           
            if(followCounter == 1)
            {
                vehicleCamera.isAnimate = true;
            }
            
            else
            {
                vehicleCamera.isAnimate = false;              
            }
        }



        // Reaching the final destination schedules the LevelComplete popup and pauses audio after
        // 6 seconds. It also freezes the car, hides the arrow and, depending on the selected
        // level, drops off one or two passengers.
        if (coll.gameObject.tag.Equals("FinalDestination"))
        {
            ui_manager.DelayPopUpShow("LevelComplete", 6);

            // This if has no braces, so it governs only the CustomerParent check below. For these
            // levels the first child is detached and Pasnger1 is hidden.
            if(UIController.SelectedLevel == 1 || UIController.SelectedLevel == 2 || UIController.SelectedLevel == 3 || UIController.SelectedLevel == 6 || UIController.SelectedLevel == 11 || UIController.SelectedLevel == 12 || UIController.SelectedLevel == 13 || UIController.SelectedLevel == 16 || UIController.SelectedLevel == 21 || UIController.SelectedLevel == 22 || UIController.SelectedLevel == 23 || UIController.SelectedLevel == 26)
            if (CustomerParent != null)
            {
                CustomerParent.transform.GetChild(0).parent = null;
                Pasnger1.gameObject.SetActive(false);
            }
            
            Invoke("SoundRemoveDelay",6);
            print( "Me Robin" + UIController.SelectedLevel); 
			
			// For these levels two passengers are dropped off and the second customer also walks
			// away.
			if(UIController.SelectedLevel == 4 || UIController.SelectedLevel == 5 || UIController.SelectedLevel == 7 || UIController.SelectedLevel == 8 || UIController.SelectedLevel == 9 || UIController.SelectedLevel == 10 || UIController.SelectedLevel == 14 || UIController.SelectedLevel == 15 || UIController.SelectedLevel == 17 || UIController.SelectedLevel == 18 || UIController.SelectedLevel == 19 || UIController.SelectedLevel == 20 || UIController.SelectedLevel == 24 || UIController.SelectedLevel == 25 || UIController.SelectedLevel == 27 || UIController.SelectedLevel == 28 || UIController.SelectedLevel == 29 || UIController.SelectedLevel == 30)
            {
                if (CustomerParent != null)
                {
                    CustomerParent.transform.GetChild(0).parent = null;
                    // Detaching the first child shifts the next one to index 0, so two GetChild(0)
                    // calls detach the first two children; with children A, B and C, only C stays.
                    CustomerParent.transform.GetChild(0).parent = null;
                    // Clearing CustomerParent makes a later FinalDestination entry skip this
                    // block.
                    CustomerParent = null;
                    Pasnger1.gameObject.SetActive(false);
                    Movementchk4 = true;
                    Pasnger2.gameObject.SetActive(false);
                    // A single-frame nudge; the steady walk comes from Movementchk4 in Update.
                    customer2.transform.Translate(Vector3.forward * Time.deltaTime);
                    // Both run at 1.5 seconds: the second customer is reactivated and set walking,
                    // and its fade-and-turn step starts.
                    Invoke("DDelay2_customer2",1.5f);
                    Invoke("DDelay_customer2",1.5f);
                }

                print("Outside the condition");
                // Runs for these levels whether or not CustomerParent was set.
                customer.transform.gameObject.SetActive(true);
            }


            // Shared by every level. At 1.5 seconds the first customer fades in and walks off at a
            // fixed angle; at 2.5 seconds it is made active and set to walking again.
            Invoke("DDelay",1.5f);
            Invoke("DDelay2",2.5f);
            this.gameObject.GetComponent<Rigidbody>().isKinematic = true;
            arrowPointer.SetActive(false);
        }

       
        // Each green ring passed bumps the static counter once, since the ring is destroyed at
        // once.
        if(coll.gameObject.tag.Equals("GreenPointer"))
        {
            UIManager.RingCrossingCounter ++; 
            Destroy(coll.gameObject);
            if(soundController != null)
            {
                soundController.GreenRingSoundPlay(); 
            }
        }

        // Destroys the star's parent, so the star collider must sit under a root object that holds
        // the whole pickup. The spawned particle effect stays in the scene.
        if(coll.gameObject.tag.Equals("Star"))
        {
            GameObject tempparticle           = Instantiate(starParticlesEffect) as GameObject;
            tempparticle.transform.position   = coll.gameObject.transform.position;
            Destroy(coll.gameObject.transform.parent.gameObject);
            if(soundController != null)
            {
                soundController.StarsSoundPlay();
            }    
            UIController.LevelStar++;
            UIManager.isStarCollect = true;
        }


    }

    /// <summary>
    /// Leaving a yellow ring before its bar fills cancels the pickup: the bar is hidden, the fill
    /// is reset to 0 and the flag is cleared.
    /// </summary>
    void OnTriggerExit(Collider coll)
    {
        if (coll.gameObject.name.Equals("YellowRing_Paint"))
        {
            progressbarparent.SetActive(false);
            progressbarchild.fillAmount = 0;
            isprogressbarstart = false;
        }

        else if (coll.gameObject.name.Equals("YellowRing"))
        {
            progressbarparent.SetActive(false);
            progressbarchild.fillAmount = 0;
            isprogressbarstart_2 = false;
        }

        else if (coll.gameObject.name.Equals("YellowRing_Lifter"))
        {
            // Leaving the lifter ring stops the task timer and detaches the car from the lifter it
            // was parented to on entry.
            ui_manager.istasktimerStart = false;
            this.gameObject.transform.parent = null;
        }

        if (coll.gameObject.tag.Equals("PaintGate"))
        {
            levelManager.currlevel.PaintDoorObj.enabled= true;
            levelManager.currlevel.PaintDoorObj.PlayReverse();  
        }
    }

    /// <summary>
    /// Runs every physics step while the car is inside and keeps the bar visible. Once the fill is
    /// exactly 1, the ring is removed after 0.2 seconds and the bar hidden, so that ring starts no
    /// further pickup.
    /// </summary>
    void OnTriggerStay(Collider coll)
    {

        if(coll.gameObject.name.Equals("YellowRing_Paint"))// Progress Bar
        {
            progressbarparent.SetActive(true);
            if(progressbarchild.fillAmount == 1)
            {
                Destroy(coll.gameObject,0.2f);
                progressbarparent.SetActive(false);
            }
        }

        else if(coll.gameObject.name.Equals("YellowRing"))// Progress Bar
        {
            progressbarparent.SetActive(true);
            if(progressbarchild.fillAmount == 1)
            {
                Destroy(coll.gameObject,0.2f);
                progressbarparent.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Starts the first customer's pickup one second after the bar fills. With no customer set it
    /// does nothing, including the arrow advance. From this call: walk at 0 s; the screen darkens
    /// and CamRotation takes over at 3 s. At 5 s the customer stops and is seated under
    /// CustomerParent, Pasnger1 shows and the screen clears. VehicleCamera returns at 7 s.
    /// </summary>
    void Delay()
    {
		if (customer != null)
		{
			Movementchk = true;            
			customer.GetComponent<CharacterBehaviour>()._Walking();
			customer.GetComponent<CharacterBehaviour>().Initial_Activity = CharacterBehaviour.InitialActivity.Walking;
                
			Invoke("delayyfader",3);
			Invoke("Delaystopcustomer",5);
			Invoke("delayy",5);
			Invoke("delayyy",7);                
                
            //Pointer Portion
            localArrowCounter++;
            target = levelManager.currlevel.arrowPointer[localArrowCounter];
            // Resetting the fill lets the next ring's bar start from empty.
            progressbarchild.fillAmount = 0;
        }
    }


    /// <summary>
    /// Same timeline as Delay, but for customer2: it moves through Movementchk3 and ends by showing
    /// Pasnger2.
    /// </summary>
    void DelayForCustomer_2()
    {
		if (customer2 != null)
		{            
			Movementchk3 = true; 
			customer2.GetComponent<CharacterBehaviour>()._Walking();
			customer2.GetComponent<CharacterBehaviour>().Initial_Activity = CharacterBehaviour.InitialActivity.Walking;
                
			Invoke("delayyfader",3);
			Invoke("Delaystopcustomer_2",5);
			Invoke("delayy_custmoer2",5);
			Invoke("delayyy_custmoer2",7);

            //Pointer Portion
            localArrowCounter++;
            target = levelManager.currlevel.arrowPointer[localArrowCounter];
            progressbarchild.fillAmount = 0;
        }


    }

    /// <summary>
    /// Stops the walk in Update and switches the animation back to standing.
    /// </summary>
    void Delaystopcustomer()
    {
        Movementchk = false;
        customer.GetComponent<CharacterBehaviour>()._Standing();
    }

    void Delaystopcustomer_2()
    {
        Movementchk3 = false;
        customer2.GetComponent<CharacterBehaviour>()._Standing();
    }

    /// <summary>
    /// Hides the customer, moves it onto CustomerParent and parents it there, starts clearing the
    /// fader and shows the seated passenger model in its place.
    /// </summary>
    void delayy()
    {
        customer.transform.gameObject.SetActive(false);
        customer.transform.position = CustomerParent.transform.position;
        ScreenFaderSB.SF_Instance.FadeOut();
        customer.transform.parent = CustomerParent.transform;
        Pasnger1.transform.gameObject.SetActive(true);

    }

    void delayy_custmoer2()
    {
        customer2.transform.gameObject.SetActive(false);
        customer2.transform.position = CustomerParent.transform.position;
        ScreenFaderSB.SF_Instance.FadeOut();
        customer2.transform.parent = CustomerParent.transform;
        Pasnger2.transform.gameObject.SetActive(true);
    }

    /// <summary>
    /// Hands the view back to VehicleCamera and sets the customer's Walk animator flag.
    /// </summary>
    void delayyy()
    {
        vehicleCamera.GetComponent<CamRotation>().enabled = false;
        vehicleCamera.GetComponent<VehicleCamera>().enabled = true;
        customer.GetComponent<Animator>().SetBool("Walk", true);
    }

     void delayyy_custmoer2()
    {
        vehicleCamera.GetComponent<CamRotation>().enabled = false;
        vehicleCamera.GetComponent<VehicleCamera>().enabled = true;
        customer2.GetComponent<Animator>().SetBool("Walk", true);
    }

    /// <summary>
    /// Starts darkening the screen, and ScreenFaderSB keeps raising the alpha each frame.
    /// CamRotation drives the camera while VehicleCamera is disabled, until delayyy reverses the
    /// swap.
    /// </summary>
    void delayyfader()
    {
        ScreenFaderSB.SF_Instance.FadeIn();
        vehicleCamera.GetComponent<CamRotation>().enabled = true;
        vehicleCamera.GetComponent<VehicleCamera>().enabled = false;
    }

    /// <summary>
    /// Drop-off step at 1.5 s. It darkens the screen and sets the customer walking through
    /// Movementchk2, facing yaw -60. The screen clears 2 seconds later.
    /// </summary>
    void DDelay()
    {
        ScreenFaderSB.SF_Instance.FadeIn();
        customer.transform.GetComponent<CharacterBehaviour>()._Walking();
        Movementchk2 = true;
        Invoke("FadeoutDelay",2);
        customer.transform.rotation = Quaternion.Euler(0, -60, 0);
    }

    void DDelay_customer2()
    {
        ScreenFaderSB.SF_Instance.FadeIn();
        customer2.transform.GetComponent<CharacterBehaviour>()._Walking();
        Movementchk4 = true;
        Invoke("FadeoutDelay",2);
        customer2.transform.rotation = Quaternion.Euler(0, -60, 0);
    }
          
    /// <summary>
    /// At 2.5 s the customer is made active and its walking state is set again.
    /// </summary>
    void DDelay2()
    {
        customer.transform.transform.gameObject.SetActive(true);
        customer.transform.transform.GetComponent<CharacterBehaviour>()._Walking();
        customer.GetComponent<CharacterBehaviour>()._Walking();
        customer.GetComponent<CharacterBehaviour>().Initial_Activity = CharacterBehaviour.InitialActivity.Walking;

    }

    void DDelay2_customer2()
    {
        customer2.transform.transform.gameObject.SetActive(true);
        customer2.transform.transform.GetComponent<CharacterBehaviour>()._Walking();
        customer2.GetComponent<CharacterBehaviour>()._Walking();
        customer2.GetComponent<CharacterBehaviour>().Initial_Activity = CharacterBehaviour.InitialActivity.Walking;
        print("Customer 2 Is walking");
    }

    /// <summary>
    /// Starts the fader clearing the overlay.
    /// </summary>
    void FadeoutDelay()
    {
        ScreenFaderSB.SF_Instance.FadeOut();
    }






}
