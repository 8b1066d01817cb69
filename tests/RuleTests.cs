using UnityEngine;
using Xunit;

public class RuleTests
{
    [Fact]
    public void FinishingTheHighestUnlockedLevelUnlocksTheNextAndStarsAreCappedAtThree()
    {
        new Game();
        UIController.SelectedMissionMode = 2;
        UIController.SelectedLevel = 1;
        PlayerPrefs.SetInt("MissionMode_2", 1);
        PlayerPrefs.SetInt("MissionModeStars_2_1", 1);
        UIController.LevelStar = 3;

        LevelSelection.SetTotalUnlockLevels();
        LevelSelection.SetTotalStarsInEachLevel(UIController.LevelStar);
        LevelSelection.SetTotalUnlockLevels();

        Assert.Equal(2, LevelSelection.GetTotalUnlockLevels());
        Assert.Equal(3, LevelSelection.GetTotalStarsInEachLevel(1));
    }
}
