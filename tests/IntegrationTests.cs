/*
 * Drives full sessions through the Game harness with scripted commands, then searches its text
 * log, shown text and stored preferences for what reached analytics, ads, sharing, notifications
 * and purchases. The first test runs the menus, one level, a pause, a crash and a return home,
 * then checks each expected service entry. The second approves store purchases one at a time
 * through the purchase client and checks the cash, unlock and energy results.
 */
using UnityEngine;
using Xunit;

public class IntegrationTests
{
    [Fact]
    public void ScreensAdsNotificationsAndSharingReachTheirServices()
    {
        Game g = new Game();
        g.Do("click Start", "click Share", "click MoreGames", "click ShowMoreGames", "click MoreGamesClose");
        g.Play(1, 1);
        // This runs the in-game part of the session: pause and resume, a crash, going to
        // background and back, and timed waits. The log checks below cover this part together with
        // the menu clicks above.
        g.Do("click Pause", "click Resume", "hit Hurdle", "background", "foreground", "wait 4.1", "click CrashBack", "click Home", "wait 0.5");
        string log = g.Log;
        foreach (string screen in new[] { "MainMenu Screen", "Level Selection Screen", "Ingame Screen", "Pause Screen" })
            Assert.Contains("Analytics: screen " + screen, log);
        Assert.Contains("Admob: banner 1 shown", log);
        Assert.Contains("Admob: banner 1 hidden", log);
        Assert.Contains("Share: native 'Car Service Taxi': 'Drive customers and service their cars!'", log);
        Assert.Contains("Chartboost: more apps page shown", log);
        Assert.Contains("didCacheRewardedVideo: Default", log);
        // 86400 s is 24 × 3600, so the reminder is expected one day after it is scheduled.
        Assert.Contains("Notifications: scheduled 1 'Car Service Taxi': 'Customers are waiting at the bus stop.' in 86400 s", log);
        Assert.Contains("Notifications: cancelled 2 scheduled", log);
        // Regex.Matches counts every occurrence in the log, so a third Chartboost interstitial
        // would fail this check as surely as a missing one.
        Assert.Equal(2, System.Text.RegularExpressions.Regex.Matches(log, "Chartboost: interstitial shown").Count);
        Assert.Contains("Heyzap: interstitial shown", log);
    }

    [Fact]
    public void PurchaseResultsRewardEachProductOnceAndRefuseOwnedOnes()
    {
        Game g = new Game();
        g.Do("click Start", "click Store");
        foreach (string pack in new[] { "Pack1", "Pack2", "Pack3" })
        {
            // Each approval is set just before its own pack click, so every pack purchase in the
            // loop has exactly one approval.
            UM_InAppPurchaseManager.Client.TestApproveNextPurchase();
            g.Do("click " + pack, "click PopUpOk");
        }
        // 2300 is the combined reward of the three packs. It is checked both in Constants and on
        // the shown menu, so a pack rewarded twice would fail here.
        Assert.Equal(2300, Constants.GetTotalCash());
        Assert.Contains("Cash: 2300", g.Do("show"));
        UM_InAppPurchaseManager.Client.TestApproveNextPurchase();
        g.Do("click StoreBack", "click UnlockAll", "click PopUpOk");
        Assert.Contains("Unlock_All = 1", g.Prefs());
        Assert.DoesNotContain("(locked)", g.Do("click Mode3", "show"));
        // Once Unlock_All is stored, a second UnlockAll click shows Already purchased.
        Assert.Contains("Already purchased", g.Do("click UnlockAll", "show"));
        UM_InAppPurchaseManager.Client.TestApproveNextPurchase();
        // The approval set just above is used by the UnlimitedEnergy purchase. The result is read
        // from the popup text and the Prefs dump together.
        string energy = g.Do("click PopUpOk", "click Level1", "click Play", "click UnlimitedEnergy", "show") + g.Prefs();
        Assert.Contains("PopUpTitle: Purchase success", energy);
        Assert.Contains("unlimited_energy_buy = 1", energy);
        Assert.Contains("Energy = 10", energy);
        // No approval is pending for this Pack1 click, so it fails, and the next line confirms
        // cash has stayed at 2300.
        Assert.Contains("PopUpTitle: Purchase Failed", g.Do("click PopUpOk", "click CarBack", "click Store", "click Pack1", "show"));
        Assert.Equal(2300, Constants.GetTotalCash());
        g = new Game();
        g.Play(1, 1);
        g.Do("click Pause", "click Home", "wait 0.5", "click Store");
        UM_InAppPurchaseManager.Client.TestApproveNextPurchase();
        Assert.Contains("Cash: 300", g.Do("click Pack1", "click PopUpOk", "show"));
    }
}
