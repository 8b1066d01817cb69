/*
 * Plays the game end to end on the console host, with one fresh Game per scenario. PlayerPrefs set
 * before Play choose the car, its colour and how far a mode is unlocked. Typed commands then
 * click, press, tilt, enter rings, hit objects and wait. The asserts read the text the host prints
 * for show and prefs, the stderr log that Game captures (where Debug output goes), static game
 * state, and scene objects fetched by name. Waits are in seconds, so many checks pin a timer
 * between two waits.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GameplayTests
{
    [Fact]
    public void LevelStartsWithTheChosenCarColourLevelAndMode()
    {
        Game g = new Game();
        // Vehicle index 2 shows up below as PlayerCar3, and level 3 of mode 2 as Level13. Every
        // scenario that plays past level 1 sets its mode's MissionMode value before Play.
        PlayerPrefs.SetInt("SelectedVehicle", 2);
        PlayerPrefs.SetInt("SelectedVehicleColor", 3);
        PlayerPrefs.SetInt("MissionMode_2", 3);
        g.Play(2, 3);
        Assert.Contains("PlayerCar3 (active)", g.Do("show PlayerCar3"));
        Assert.Contains("material: Black", g.Do("show Body"));
        Assert.Contains("Level13 (active)", g.Do("show Level13"));
        Assert.Contains("sky: SkyEvening", g.Do("show Main Camera"));
        Assert.Contains("material: CityEvening", g.Do("show Environment"));
        string screen = g.Do("show");
        Assert.Contains("Task: Pick the Customer From Bus Stop", screen);
        Assert.Contains("SettingsBack", screen);
        Assert.Contains("IngameMusic (playing)", g.Do("show SoundController"));
        // Replay is given 0.5 s to reload, and the fresh level must come up without the
        // SettingsBack panel that the first start showed.
        Assert.DoesNotContain("SettingsBack", g.Do("click Pause", "click Replay", "wait 0.5", "show"));
    }

    [Fact]
    public void ControlsAndTiltDriveTheCarAndTheCameraFollows()
    {
        Game g = new Game();
        g.Play(1, 1);
        // Half tilt while accelerating for 2 s must move the car past z 5 and turn it more than 1
        // degree, so tilt steers.
        g.Do("tilt 0.5", "press accelerate", "wait 2", "release accelerate", "tilt 0");
        Transform car = Levels.Find<Transform>("PlayerCar1");
        Assert.True(car.position.z > 5 && car.eulerAngles.y > 1);
        // The camera must sit 8 units behind and 4 above the car, within 0.01.
        Vector3 behind = car.position - car.forward * 8 + Vector3.up * 4;
        Assert.True(Vector3.Distance(behind, Levels.Find<Transform>("Main Camera").position) < 0.01f);
        // After the switch to button controls, holding right turns the car past 20 degrees.
        // Braking for 3 s with accelerate released must leave the speed negative.
        g.Do("click Buttons", "press right", "press accelerate", "wait 1", "press brake", "release accelerate", "wait 3");
        Assert.True(car.eulerAngles.y > 20 && Levels.Find<VehicleControl>("PlayerCar1").speed < 0);
        Vector3 toRing = Levels.Find<Transform>("YellowRing_Paint").position - car.position;
        // Height is dropped so the arrow is compared with the flat direction to the next ring.
        toRing.y = 0;
        Assert.True(Vector3.Distance(toRing.normalized, Levels.Find<Transform>("Arrow").forward) < 0.01f);
    }

    [Fact]
    public void PickupFillsTheBarStopsTheCarAndSeatsTheCustomer()
    {
        Game g = new Game();
        g.Play(1, 1);
        // One second in the ring fills the bar to 0.6. The next second stops the car (kinematic)
        // and shows the greeting.
        Assert.Contains("fill: 0.6", g.Do("enter YellowRing_Paint", "wait 1", "show ProgressFill"));
        string stopped = g.Do("wait 1", "show PlayerCar1") + g.Do("show");
        Assert.Contains("kinematic: True", stopped);
        Assert.Contains("TaskMessage: Hi,  Whats your Destination", stopped);
        // The customer walks 1.2 s later, and 3.5 s after that the fader is opaque. Within one
        // more second the customer is hidden, the passenger shown, and the target moved to the
        // second arrow pointer.
        Assert.Contains("walking: True", g.Do("wait 1.2", "show Customer1"));
        g.Do("wait 3.5");
        Assert.True(Levels.Find<UnityEngine.UI.Image>("FaderImage").color.a >= 1);
        Assert.Contains("Customer1 (inactive)", g.Do("wait 1", "show Customer1"));
        Assert.Contains("Passenger1 (active)", g.Do("show Passenger1"));
        Assert.Same(Levels.Find<Transform>("CustomerParent"), Levels.Find<Transform>("Customer1").parent);
        Assert.Same(Levels.Find<Level>("Level1").arrowPointer[1], Levels.Find<PlayerController>("PlayerCar1").target);
        // Fading in for 0.1 s and then out must bring alpha back to 0 within a second.
        ScreenFaderSB.SF_Instance.FadeIn();
        g.Do("wait 0.1");
        ScreenFaderSB.SF_Instance.FadeOut();
        g.Do("wait 1");
        Assert.True(Levels.Find<UnityEngine.UI.Image>("FaderImage").color.a <= 0);

        // On level 4 with 30 cash, skipping the first task and passing through YellowRing must
        // leave the car free to drive.
        g = new Game();
        PlayerPrefs.SetInt("MissionMode_1", 4);
        g.Play(1, 4);
        Constants.SetTotalCash(30);
        g.Do("enter YellowRing_Paint", "wait 1.7", "click Skip", "wait 1", "enter YellowRing", "wait 0.3", "exit YellowRing", "wait 2");
        Assert.Contains("kinematic: False", g.Do("show PlayerCar1"));
    }

    [Fact]
    public void ServiceBayTimesItsTaskThenReleasesTheCarAndSkippingCostsTenGold()
    {
        Game g = new Game();
        g.Play(1, 1);
        g.FinishTasks("YellowRing_Paint");
        Assert.Contains("PaintSmoke (active)", g.Do("show PaintSmoke"));
        // Skipping costs 10, so 30 cash must end as 20.
        Constants.SetTotalCash(30);
        string washing = g.Do("enter YellowRing_Washing", "show") + g.Do("show WashingPanel");
        Assert.Contains("TaskTime: 00h:00m:0", washing);
        Assert.Contains("WashingPanel (active)", washing);
        string done = g.Do("click Skip", "show") + g.Do("show WashingPanel") + g.Do("show PlayerCar1");
        Assert.Contains("TaskMessage: Good Job!", done);
        Assert.Contains("Task: Proceed to the Scissor Lift for Suspension Repair", done);
        Assert.Contains("WashingPanel (inactive)", done);
        Assert.Contains("kinematic: False", done);
        Assert.Equal(20, Constants.GetTotalCash());
    }

    [Fact]
    public void GreenRingsStarsAndGatesAreCounted()
    {
        Game g = new Game();
        g.Play(1, 1);
        g.Do("enter GreenRing1", "enter GreenRing2", "enter Star", "enter PaintGate");
        // Two green rings count 2 crossings, and the star raises LevelStar to 2. The gate starts
        // the camera animation and the door's TweenRotation.
        Assert.Equal(2, UIManager.RingCrossingCounter);
        Assert.True(UIManager.isStarCollect);
        Assert.Equal(2, UIController.LevelStar);
        Assert.DoesNotContain("StarHolder (active)", g.Do("show StarHolder"));
        Assert.Contains("StarParticles(Clone) (active)", g.Do("show StarParticles(Clone)"));
        Assert.True(Levels.Find<VehicleCamera>("Main Camera").isAnimate);
        Assert.Contains("TweenRotation;", g.Do("show PaintDoor"));
        // Once the car is out of the gate and driving, the camera must be back at its follow
        // position.
        g.Do("exit PaintGate", "press accelerate", "wait 2", "release accelerate");
        Transform car = Levels.Find<Transform>("PlayerCar1");
        Assert.True(Vector3.Distance(car.position - car.forward * 8 + Vector3.up * 4, Levels.Find<Transform>("Main Camera").position) < 0.01f);
        // A crossed ring cannot be entered again.
        Assert.Contains("no GreenRing1 here", g.Do("enter GreenRing1"));
        g.Do("click Pause", "click Replay", "wait 0.5");
        // The star taken before Replay does not carry over.
        Assert.Equal(1, UIController.LevelStar);
    }

    [Fact]
    public void AtTheDestinationBothCustomersLeaveAndTheLevelCompletesAfterSixSeconds()
    {
        Game g = new Game();
        PlayerPrefs.SetInt("MissionMode_1", 4);
        g.Play(1, 4);
        g.FinishTasks("YellowRing_Paint", "YellowRing", "YellowRing_Washing", "YellowRing_Lifter");
        Assert.Contains("Task: Take Customer To Its Destination", g.Do("show"));
        Assert.Contains("DestinationPanel (active)", g.Do("show DestinationPanel"));
        // Timeline after entering the destination: at 3 s both customers walk free of the car,
        // Passenger2 is hidden and Customer2 is shown. By 4 s Customer2 has moved. At 5.5 s there
        // is no TotalBonus yet, and by 6.1 s there is.
        g.Do("enter FinalDestination", "wait 3");
        foreach (string customer in new[] { "Customer1", "Customer2" })
        {
            Assert.Contains("walking: True", g.Do("show " + customer));
            Assert.Null(Levels.Find<Transform>(customer).parent);
        }
        Assert.Contains("Passenger2 (inactive)", g.Do("show Passenger2"));
        Assert.Contains("Customer2 (active)", g.Do("show Customer2"));
        Vector3 walked = Levels.Find<Transform>("Customer2").position;
        g.Do("wait 1");
        Assert.NotEqual(walked, Levels.Find<Transform>("Customer2").position);
        Assert.DoesNotContain("TotalBonus", g.Do("wait 1.5", "show"));
        Assert.Contains("TotalBonus", g.Do("wait 0.6", "show"));
    }

    [Fact]
    public void LevelCompleteAddsTheBonusSavesProgressAndGoesHome()
    {
        Game g = new Game();
        PlayerPrefs.SetInt("MissionMode_1", 2);
        g.Play(1, 2);
        g.Do("enter GreenRing1", "enter GreenRing2", "enter Star");
        g.FinishTasks("YellowRing_Paint", "YellowRing_Lifter", "YellowRing_Oil", "YellowRing_Engine");
        g.Do("enter FinalDestination", "wait 6.1");
        string panel = g.Do("show");
        // Two green rings, a star and four tasks on level 2 give 160, which the menu later shows
        // as Score.
        Assert.Contains("TotalBonus: 160", panel);
        Assert.Contains("OfferText", panel);
        Assert.Contains("BonusLevel: on Level: 2", panel);
        g.Do("click Bonus");
        Assert.True(Constants.GetTotalCash() >= 100);
        Assert.Contains("BonusMessage: You have been awarded with", g.Do("show"));
        string prefs = g.Prefs();
        // Completing level 2 raises MissionMode_1 from 2 to 3 and stores 3 under
        // MissionModeStars_1_2. Level 3 is then no longer locked in the menu.
        Assert.Contains("MissionMode_1 = 3", prefs);
        Assert.Contains("MissionModeStars_1_2 = 3", prefs);
        Assert.Contains("luckyLevelStatus0 = 1", g.Do("click CongratsOk", "prefs"));
        Assert.Contains("Store (active)", g.Do("click LevelCompleteStore", "show Store"));
        g.Do("click StoreBack");
        string menu = g.Do("click Next", "show");
        Assert.Contains("Score: 160", menu);
        Assert.DoesNotContain("Level3 (locked)", menu);
        Assert.Contains("Analytics: screen LevelComplete Screen", g.Log);
    }

    [Fact]
    public void CrashOffersAVideoThatContinuesTheLevelOnlyWhenWatchedToTheEnd()
    {
        Game g = new Game();
        g.Play(1, 1);
        // Closing the settings panel first lets the hurdle hit crash the car, play the crash sound
        // and show an interstitial.
        g.Do("click SettingsBack", "hit Hurdle");
        Assert.Contains("Crashed (active)", g.Do("show Crashed"));
        Assert.Contains("one shot CarCrash", g.Log);
        Assert.Contains("Chartboost: interstitial shown", g.Log);
        // 3.5 s after the crash the audio is paused, and by 4 s the message offers a video.
        g.Do("wait 3.5");
        Assert.True(AudioListener.pause);
        Assert.Contains("CrashMessage: Watch A Video To Continue", g.Do("wait 0.5", "show"));
        // A skipped ad only changes the message. Only a finished ad removes the message and frees
        // the car.
        Assert.Contains("CrashMessage: Watch Full Video To Continue Level", g.Do("click WatchVideo", "ad skipped", "show"));
        string resumed = g.Do("click WatchVideo", "ad finished", "show") + g.Do("show PlayerCar1");
        Assert.DoesNotContain("CrashMessage", resumed);
        Assert.Contains("kinematic: False", resumed);
        // A second crash, left for 4.1 s and then backed out of, opens game over and moves the
        // camera off its crash view.
        g.Do("hit Hurdle", "wait 4.1");
        Vector3 crashView = Levels.Find<Transform>("Main Camera").position;
        Assert.Contains("GameOverPanel (active)", g.Do("click CrashBack", "show GameOverPanel"));
        Assert.NotEqual(crashView, Levels.Find<Transform>("Main Camera").position);
    }

    [Fact]
    public void TimesUpShowsItsImageAndTheVideoPopUp()
    {
        Game g = new Game();
        g.Play(1, 1);
        // With 1 s left, TimesUp shows at 1.1 s. The pop-up is still hidden at 4.9 s and shown by
        // 5.2 s.
        Levels.Find<Level>("Level1").time = 1;
        Assert.Contains("TimesUp (active)", g.Do("wait 1.1", "show TimesUp"));
        Assert.DoesNotContain("CrashPopUp (active)", g.Do("wait 3.8", "show CrashPopUp"));
        Assert.Contains("CrashPopUp (active)", g.Do("wait 0.3", "show CrashPopUp"));
    }

    [Fact]
    public void GameOverStopsTheGameSwitchesTheCameraAndOffersReplayAndHome()
    {
        Game g = new Game();
        g.Play(1, 1);
        // Time runs out at 0.1 s. After 4.2 s and CrashBack, time scale is 0, the camera stands at
        // (0, 9, -16) and game over music plays.
        Levels.Find<Level>("Level1").time = 0.1f;
        string over = g.Do("wait 4.2", "click CrashBack", "show") + g.Do("show Main Camera") + g.Do("show SoundController");
        Assert.Contains("time scale: 0", over);
        Assert.Contains("OfferText", over);
        Assert.Contains("position: (0.0, 9.0, -16.0)", over);
        Assert.Contains("GameOverMusic (playing)", over);
        Assert.Contains("scene: GamePlay, time scale: 1", g.Do("click Replay", "wait 0.5", "show"));
        Assert.Contains("scene: MainMenu", g.Do("click Pause", "click Home", "wait 0.5", "show"));
    }

    [Fact]
    public void PauseFreezesAndMutesTheGameUntilResumed()
    {
        Game g = new Game();
        g.Play(1, 1);
        // A paused second leaves the clock at 299 and the camera off. After Resume, one second
        // takes the clock to 298 and audio is unpaused.
        string paused = g.Do("click SettingsBack", "click Pause", "wait 1", "show") + g.Do("show Main Camera");
        Assert.Contains("time scale: 0", paused);
        Assert.Contains("TimeLeft: Time Left:299", paused);
        Assert.Contains("Main Camera (inactive)", paused);
        Assert.True(AudioListener.pause);
        Assert.Contains("Ad screen: showing Unity Ads", g.Log);
        Assert.Contains("ControlSettings (active)", g.Do("click VehicleSettings", "show ControlSettings"));
        Assert.Contains("Store (active)", g.Do("click SettingsBack", "click PauseStore", "show Store"));
        string resumed = g.Do("click StoreBack", "click Resume", "wait 1", "show");
        Assert.Contains("time scale: 1", resumed);
        Assert.Contains("TimeLeft: Time Left:298", resumed);
        Assert.False(AudioListener.pause);
    }

    [Fact]
    public void TrafficStopsWhileSomethingIsInItsTriggerAndGoesOnTwoSecondsLater()
    {
        Game g = new Game();
        g.Play(1, 1);
        Transform traffic = Levels.Find<Transform>("TrafficCar1");
        Assert.StartsWith("Traffic", Levels.Find<MeshRenderer>("TrafficBody").material.name);
        g.Do("enter TrafficTrigger1");
        float z = traffic.position.z;
        // The traffic car stays put for 1.9 s after leaving its trigger and has moved by 2.1 s.
        g.Do("wait 1", "exit TrafficTrigger1", "wait 1.9");
        Assert.Equal(z, traffic.position.z);
        g.Do("wait 0.2");
        Assert.True(traffic.position.z > z);
        Assert.Contains("TweenRotation (disabled)", g.Do("wait 3", "show FrontWheels"));
    }
}
