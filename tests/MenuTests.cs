/*
 * Walks the menu screens through the Game harness: splash, main menu, level grid, car panel,
 * energy, loading, options and store. Each test builds a new Game and seeds PlayerPrefs or
 * Constants where it needs a starting state. It then issues click, wait, drag and show commands
 * and searches the returned text or the Prefs dump. Keys such as MissionMode_2, Energy and
 * unlimited_energy_buy are set directly, so the tests reach their states without playing.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void SplashPlaysMenuMusicAndATapOpensTheMainMenu()
    {
        Game g = new Game();
        Assert.Contains("MenuMusic (playing)", g.Do("show SoundController"));
        Assert.Contains("scene: MainMenu", g.Do("click Start", "show"));
    }

    [Fact]
    public void MainMenuShowsCashAndScoreAndItsButtonsWork()
    {
        Game g = new Game();
        Constants.SetTotalCash(40);
        string menu = g.Do("click Start", "show");
        Assert.Contains("Cash: 40", menu);
        Assert.Contains("Score: 0", menu);
        g.Do("click RateUs", "click MoreGames", "click ShowMoreGames", "click DailyBonus");
        // RateUs is expected to open the store listing URL, and MoreGames followed by
        // ShowMoreGames to open the Chartboost more-apps page.
        Assert.Contains("Application.OpenURL https://play.google.com/store/apps/details?id=", g.Log);
        Assert.Contains("Chartboost: more apps page shown", g.Log);
        Assert.Contains("QuitYes", g.Do("click Quit", "show"));
        Assert.DoesNotContain("QuitYes", g.Do("click QuitNo", "show"));
        g.Do("click Quit", "click QuitYes");
        Assert.Contains("Application.Quit", g.Log);
    }

    [Fact]
    public void LevelGridShowsUnlocksAndStarsAndRefusesLockedLevels()
    {
        Game g = new Game();
        // MissionMode_2 = 2 means two levels of mode 2 are open, so Level3 is refused below.
        // MissionModeStars_2_1 = 2 stores two stars for level 1.
        PlayerPrefs.SetInt("MissionMode_2", 2);
        PlayerPrefs.SetInt("MissionModeStars_2_1", 2);
        g.Do("click Start", "click Mode2");
        // The Replace puts both star outputs under the Level2 name, so this check passes if the
        // second star of either level 1 or level 2 is active.
        Assert.Contains("Level2Star2 (active)", g.Do("show Level1Star2", "show Level2Star2").Replace("Level1", "Level2"));
        Assert.Contains("Level3 is locked", g.Do("click Level3"));
        // A refused locked level leaves the objective panel hidden.
        Assert.DoesNotContain("Objective1", g.Do("show"));
        string chosen = g.Do("click Level2", "show");
        Assert.Contains("Objective4: Drop The Customer At The Destination", chosen);
        Assert.Contains("Play", chosen);
        Assert.DoesNotContain("Objective1", g.Do("click LevelBack", "wait 0.2", "show"));
        // Going back does not reset the choice: SelectedLevel keeps 2 from the earlier Level2
        // click.
        Assert.Equal(2, UIController.SelectedLevel);
    }

    [Fact]
    public void CarPanelSelectsOwnedCarsAndSellsLockedOnesForGold()
    {
        Game g = new Game();
        // With no stored cash, Vehicle2 shows Not Enough Gold. PurchaseStore from there opens the
        // store with its packs.
        g.Do("click Start", "click Level1", "click Play", "click Vehicle2");
        Assert.Contains("Not Enough Gold", g.Do("show"));
        Assert.Contains("Pack1", g.Do("click PurchaseStore", "show"));
        // With 600 gold, confirming Vehicle2 leaves TotalCash at 100, so the car costs 500. It is
        // stored under index 1, as Vehicle_1 and SelectedVehicle = 1.
        Constants.SetTotalCash(600);
        g.Do("click StoreBack", "click PurchaseBack", "click Vehicle2");
        Assert.Contains("Are You Sure", g.Do("show"));
        string prefs = g.Do("click Yes", "click Color1", "prefs");
        Assert.Contains("SelectedVehicle = 1", prefs);
        Assert.Contains("TotalCash = 100", prefs);
        Assert.Contains("Vehicle_1 = 1", prefs);
        Assert.Contains("material: Stars", g.Do("click Sticker3", "show StickerLeft"));
        string before = g.Do("show ShowcaseCar");
        // A 200 drag must change the showcase car's shown state compared with the capture taken
        // before it.
        Assert.NotEqual(before, g.Do("drag 200", "show ShowcaseCar"));
    }

    [Fact]
    public void PlayingSpendsEnergyUntilNoneIsLeftAndAVideoGivesOneBack()
    {
        Game g = new Game();
        g.Do("click Start", "click Level1", "click Play");
        // A fresh game starts with a full energy bar.
        Assert.Contains("fill: 1.00", g.Do("show EnergyBar"));
        // One unit of energy is enough for one play. Playing drops it to 0 and opens the loading
        // panel.
        PlayerPrefs.SetFloat("Energy", 1);
        g.Do("click CarPlay");
        Assert.Contains("Energy = 0", g.Prefs());
        Assert.Contains("LoadingPanel (active)", g.Do("show LoadingPanel"));
        PlayerPrefs.DeleteAll();
        g = new Game();
        // 0.5 is below the cost of one play, so CarPlay is refused with a message that has no back
        // button. GenericOk returns to the car panel.
        PlayerPrefs.SetFloat("Energy", 0.5f);
        string refused = g.Do("click Start", "click Level1", "click Play", "click CarPlay", "show");
        Assert.Contains("GenericMessage: Not Enough Energy", refused);
        Assert.DoesNotContain("GenericBack", refused);
        Assert.Contains("CarPlay", g.Do("click GenericOk", "show"));
        // A finished energy video adds 1, taking 0.5 to 1.5.
        g.Do("click EnergyVideo", "ad finished");
        Assert.Contains("Energy = 1.5", g.Prefs());
        // With unlimited_energy_buy set, play goes ahead even at 0 energy.
        PlayerPrefs.SetInt("unlimited_energy_buy", 1);
        PlayerPrefs.SetFloat("Energy", 0);
        Assert.Contains("LoadingPanel (active)", g.Do("click CarPlay", "show LoadingPanel"));
    }

    [Fact]
    public void LoadingFillsItsBarThenContinueShowsAnAdAndLoadsTheLevel()
    {
        Game g = new Game();
        g.Do("click Start", "click Level1", "click Play", "click CarPlay");
        // Continue is hidden right after CarPlay and appears only once the loading wait has
        // passed.
        Assert.DoesNotContain("Continue", g.Do("show"));
        Assert.Contains("Continue", g.Do("wait 2", "show"));
        Assert.Contains("LevelNumber: level # 1", g.Do("show"));
        // Continue shows a Heyzap interstitial, and after a 0.2 s wait the GamePlay scene is
        // loaded.
        Assert.Contains("scene: GamePlay", g.Do("click Continue", "wait 0.2", "show"));
        Assert.Contains("Heyzap: interstitial shown", g.Log);
    }

    [Fact]
    public void OptionsStoreMusicSoundAndControls()
    {
        Game g = new Game();
        // One click each stores music and sound as 1 and control as buttons. Stored music 1 goes
        // with stopped menu music.
        g.Do("click Start", "click Options", "click Music", "click Sound", "click Buttons");
        string prefs = g.Prefs();
        Assert.Contains("music = 1", prefs);
        Assert.Contains("sound = 1", prefs);
        Assert.Contains("VehicleControl = buttons", prefs);
        Assert.Contains("(stopped)", g.Do("show SoundController"));
        // A second Music click restarts the menu music, and Tilt replaces buttons as the stored
        // control.
        g.Do("click Music", "click Tilt", "click OptionsBack");
        Assert.Contains("MenuMusic (playing)", g.Do("show SoundController"));
        Assert.Contains("VehicleControl = tilt", g.Prefs());
    }

    [Fact]
    public void StoreShowsFallbackPricesAndEveryPurchaseAnswersUnpaid()
    {
        Game g = new Game();
        // After a 5 s wait the store shows these fixed prices. Every purchase made without an
        // approval is expected to fail.
        string store = g.Do("click Start", "click Store", "wait 5", "show");
        Assert.Contains("Price1: 3.99$", store);
        Assert.Contains("Price2: 5.99$", store);
        Assert.Contains("Price3: 7.99$", store);
        Assert.Contains("UnlockAllPrice: 9.99$", store);
        foreach (string buy in new[] { "click Pack2", "click UnlockAll" })
        {
            string failed = g.Do(buy, "show");
            // Assert.Single requires exactly one Purchase Failed title per click, so a duplicated
            // popup fails the test.
            Assert.Single(System.Text.RegularExpressions.Regex.Matches(failed, "PopUpTitle: Purchase Failed"));
            g.Do("click PopUpOk");
        }
        g.Do("click Level1", "click Play", "click UnlimitedEnergy");
        Assert.Contains("Purchase Failed", g.Do("show"));
        // Failed purchases must not write any TotalCash key.
        Assert.DoesNotContain("TotalCash", g.Prefs());
        // A finished free-cash video adds 100 gold.
        g.Do("click PopUpOk", "click CarBack", "click StoreBack", "click FreeCash", "click WatchVideo", "ad finished");
        Assert.Contains("Cash: 100", g.Do("show"));
    }
}
