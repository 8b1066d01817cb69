/*
 * Level-complete screen built on BaseUI. OnEnable sends an analytics event and may show the
 * special offer. In Start, the player earns one more star if they never died. Start also updates
 * unlocked levels, saves the level's star count when it beats the stored one, then shows the bonus
 * breakdown and adds the total to the saved score.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelCompleteUI : BaseUI {

    public Text levelBonus_lbl;
    public Text starCollectBonus_lbl;
    public Text ringBonus_lbl;
    public Text totalBonus_lbl;

    private int levelBonus;
    private int starBonus;
    private int ringBonus;
    private int totalBonus;

    public GameObject doubleBonusBtn;
    public GameObject specialOfferPanel;
    public AudioClip scoreCounter_Clip;

    void OnEnable()
    {
        if (IntegrationManager.Instance != null)
        {
            IntegrationManager.Instance.UpdateAnalytics("LevelComplete Screen : Mission Mode : " + UIController.SelectedMissionMode + "Selected Level : " + UIController.SelectedLevel);
        }

        SpecialOfferShow();
    }
    void Start()
    {
        base.Start();
        // LevelStar is a static counter on UIController, so the extra star adds to whatever was
        // counted during the level.
        if (UIManager.isPlayerDieOnce == false)
        {
            UIController.LevelStar++;
        }

        LevelSelection.SetTotalUnlockLevels();
        // Saves only when the new count is higher than the stored count for this level.
        if (LevelSelection.GetTotalStarsInEachLevel(UIController.SelectedLevel) < UIController.LevelStar)
        {
            LevelSelection.SetTotalStarsInEachLevel(UIController.LevelStar);
        }

        UpdateUI();
    }



    public void SpecialOfferShow()
    {
        // The panel shows when the counter is 0 or 4, and 4 resets it to 0 before the increment.
        // This gives the first visit and then every fourth visit.
        if (UIController.SO_CounterLevelComplete == 0 || UIController.SO_CounterLevelComplete == 4)
        {
            specialOfferPanel.SetActive(true);
            if (UIController.SO_CounterLevelComplete == 4)
                UIController.SO_CounterLevelComplete = 0;
        }

        UIController.SO_CounterLevelComplete++;
    }


    void UpdateUI()
    {
        levelBonus = 100;
        if (UIManager.isStarCollect)
        {
            starBonus = 50;
        }
        else
        {
            starBonus = 0;
        }
        // Each ring is worth 5. For example, 6 rings and a collected star give 100 + 50 + 30 =
        // 180.
        ringBonus = UIManager.RingCrossingCounter * 5;

        totalBonus = levelBonus + starBonus + ringBonus;

        levelBonus_lbl.text = string.Empty + levelBonus;
        starCollectBonus_lbl.text = string.Empty + starBonus;
        ringBonus_lbl.text = string.Empty + ringBonus;
        totalBonus_lbl.text = string.Empty + totalBonus;

        // Adds to the running total each time this screen's Start runs.
        Constants.SetTotalScore(totalBonus);
    }

    public void NextPressed()
    {
        Time.timeScale = 1;
        Home();
    }
}
