/*
 * Calls the rule methods of LevelSelection, GameOverUI, LevelCompleteUI, UIManager and Level
 * directly, after a Game has been set up, to check unlocks, stars, special offers, skipping and
 * task order. Each check first sets UIController statics or PlayerPrefs. Results are then read
 * back through the same getters or through panels' activeSelf flags.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RuleTests
{
    [Fact]
    public void OnlyTheHighestUnlockedLevelUnlocksTheNextAndStarsKeepTheBestRun()
    {
        new Game();
        UIController.SelectedMissionMode = 2;
        UIController.SelectedLevel = 1;
        PlayerPrefs.SetInt("MissionMode_2", 1);
        PlayerPrefs.SetInt("MissionModeStars_2_1", 1);
        UIController.LevelStar = 3;

        // Unlock runs before and after the star save. With level 1 selected and one level open,
        // the first call opens 2. The second call leaves it at 2, because level 1 is no longer the
        // highest unlocked level.
        LevelSelection.SetTotalUnlockLevels();
        LevelSelection.SetTotalStarsInEachLevel(UIController.LevelStar);
        LevelSelection.SetTotalUnlockLevels();

        Assert.Equal(2, LevelSelection.GetTotalUnlockLevels());
        Assert.Equal(3, LevelSelection.GetTotalStarsInEachLevel(1));
        // The stored stars are reset to 1, and a 2-star run is then saved, so the stored value
        // becomes 2.
        PlayerPrefs.SetInt("MissionModeStars_2_1", 1);
        UIController.LevelStar = 2;
        LevelSelection.SetTotalStarsInEachLevel(UIController.LevelStar);
        Assert.Equal(2, LevelSelection.GetTotalStarsInEachLevel(1));
        // At level 10 with 10 levels open, a further unlock leaves the count at 10.
        UIController.SelectedLevel = 10;
        PlayerPrefs.SetInt("MissionMode_2", 10);
        LevelSelection.SetTotalUnlockLevels();
        Assert.Equal(10, LevelSelection.GetTotalUnlockLevels());
    }

    [Fact]
    public void SpecialOffersShowOnTheFirstAndThenEveryThirdGameOverAndEveryFourthLevelComplete()
    {
        Game g = new Game();
        g.Play(1, 1);
        GameOverUI over = Levels.Find<GameOverUI>("GameOverPanel");
        LevelCompleteUI complete = Levels.Find<LevelCompleteUI>("LevelCompletePanel");
        string shown = "";
        for (int i = 0; i < 9; i++)
        {
            over.specialOfferPanel.SetActive(false);
            complete.specialOfferPanel.SetActive(false);
            over.SpecialOfferShow();
            complete.SpecialOfferShow();
            shown += (over.specialOfferPanel.activeSelf ? "O" : "-") + (complete.specialOfferPanel.activeSelf ? "C" : "-") + " ";
        }
        // Reading the nine calls, the game-over offer shows on calls 1, 4 and 7 (first, then every
        // third). The level-complete offer shows on calls 1, 5 and 9 (first, then every fourth).
        Assert.Equal("OC -- -- O- -C -- O- -- -C ", shown);
    }

    [Fact]
    public void SkippingNeedsMoreThanTenGoldAndARunningTask()
    {
        Game g = new Game();
        g.Play(1, 1);
        Constants.SetTotalCash(11);
        // 11 gold but no running task, so skipping changes nothing.
        Levels.Find<UIManager>("GameCanvas").SkipToContinueClick();
        Assert.Equal(11, Constants.GetTotalCash());
        Constants.ConsumeTotalCash(1);
        // With the paint task running, 10 gold is not more than ten. The skip is refused, cash
        // stays 10 and TaskTime is still shown.
        g.Do("enter YellowRing_Paint", "wait 2", "click Skip");
        Assert.Equal(10, Constants.GetTotalCash());
        Assert.Contains("TaskTime", g.Do("show"));
    }

    [Fact]
    public void TasksComeOneAtATimeAndTheDestinationOnlyAfterTheLast()
    {
        Game g = new Game();
        g.Play(1, 1);
        Level level = Levels.Find<Level>("Level1");
        string[] rings = { "YellowRing_Paint", "YellowRing_Washing", "YellowRing_Lifter", "YellowRing_Oil" };
        for (int t = 0; t < rings.Length; t++)
        {
            // Only task t is active at each step.
            Assert.Equal(new[] { t }, Enumerable.Range(0, 4).Where(i => level.TaskList[i].activeSelf));
            Assert.False(level.FinalDestinationPanel.activeSelf);
            // The destination cannot be entered while any task remains. It opens only after the
            // fourth ring's tasks are finished.
            Assert.Contains("no FinalDestination here", g.Do("enter FinalDestination"));
            g.FinishTasks(rings[t]);
        }
        Assert.DoesNotContain(level.TaskList, task => task.activeSelf);
        Assert.True(level.FinalDestinationPanel.activeSelf);
    }
}
