/*
 * Bonus panel linked to a list of lucky levels, each with a claimed flag saved in PlayerPrefs as
 * "luckyLevelStatus" plus its index. Start finds the next unclaimed lucky level and shows it. On a
 * level-clear screen, being on that exact level unlocks the bonus button. bonusClick opens the
 * congratulations panel, and showRewardPOP shows a random reward sprite and adds the matching
 * gold. disableCongratsPanel marks the level claimed, moves to the next lucky level and locks the
 * button again.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameStatePanel : MonoBehaviour {

    public GameObject ref_HandPointing;
    public AudioClip CoinSound;

    public int[] luckyLevels;
    private int selectedLevel;
    private int levelStatus;

    private int currentLuckyLevel;

    public Text ref_BonusText;
    public Text ref_bonusMsg;
    public Button ref_Bonus_btn;
    public GameObject ref_congratsPanel;

    public Image ref_Locker;
    public Image ref_inventory;
    public Sprite[] ref_inventorySprites;


    private int luckyNo;
    private int luckyIndex;
    public bool isLevelClearState;

    private SoundController soundController;

    void setLuckyLevelStatus()
    {
        selectedLevel = UIController.SelectedLevel;
        for (int i = 0; i < luckyLevels.Length; i++)
        {
            levelStatus = PlayerPrefs.GetInt("luckyLevelStatus" + i, 0);

            // Takes the first unclaimed entry that is not below the selected level. For example,
            // with luckyLevels {3, 6, 9}, level 4 and entry 0 unclaimed, 3 is skipped and 6 is
            // chosen. If nothing matches, luckyIndex stays 0 and the text is not set.
            if (selectedLevel <= luckyLevels[i] && levelStatus == 0)
            {
                luckyIndex = i;
                currentLuckyLevel = luckyLevels[i];
                ref_BonusText.text = "on Level: " + currentLuckyLevel;
                updateBonusStatus();
                break;
            }
        }
    }

    void updateBonusStatus()
    {
        // Only a panel marked as a level-clear screen can unlock the bonus. Other panels just show
        // the upcoming lucky level.
        if (!isLevelClearState)
            return;
        if (selectedLevel == luckyLevels[luckyIndex])
        {
            ref_Bonus_btn.interactable = true;
            if (ref_HandPointing != null)
            {
                ref_HandPointing.SetActive(true);
            }
            if (ref_Locker != null)
            {
                ref_Locker.enabled = false;
            }
        }
    }

    // Use this for initialization
    void Start()
    {
        setLuckyLevelStatus();
        soundController = FindObjectOfType<SoundController>();

    }

    public void openStore()
    {
        // When the scene has no UIManager, the store is opened through UIController instead.
        if (FindObjectOfType<UIManager>() != null)
        {
            FindObjectOfType<UIManager>().storeUI.SetActive(true);
        }
        else
        {
            FindObjectOfType<UIController>().StoreBtnClicked();
        }
    }

    public void showRewardPOP()
    {
        // The integer Random.Range excludes the upper bound, so luckyNo runs from 1 to Length - 1
        // and the sprite index runs from 0 to Length - 2. The values 1, 2 and 3 give 100, 150 and
        // 200 gold. Higher values show a sprite but add no cash.
        luckyNo = Random.Range(1, ref_inventorySprites.Length);
        Debug.Log("HELLO " + luckyNo);

        ref_inventory.GetComponent<Image>().sprite = ref_inventorySprites[luckyNo - 1];
        if (luckyNo == 1)
        {
            ref_bonusMsg.text = "You have been awarded with 100 Gold";
            Constants.SetTotalCash(100);
        }
        else if (luckyNo == 2)
        {
            ref_bonusMsg.text = "You have been awarded with 150 Gold";
            Constants.SetTotalCash(150);
        }
        else if (luckyNo == 3)
        {
            ref_bonusMsg.text = "You have been awarded with 200 Gold";
            Constants.SetTotalCash(200);
        }
        ref_congratsPanel.SetActive(true);
    }

    public void disableCongratsPanel()
    {
        // Saving the flag makes setLuckyLevelStatus skip this entry on later runs.
        PlayerPrefs.SetInt("luckyLevelStatus" + luckyIndex, 1);
        luckyIndex++;
        // Once past the last entry, the index stays on the final lucky level, so the text keeps
        // showing that level.
        if (luckyIndex >= luckyLevels.Length)
        {
            luckyIndex = luckyLevels.Length - 1;
        }
        currentLuckyLevel = luckyLevels[luckyIndex];
        ref_BonusText.text = "On Level: " + currentLuckyLevel;
        ref_Bonus_btn.interactable = false;
        ref_congratsPanel.SetActive(false);

        if (ref_HandPointing != null)
        {
            ref_HandPointing.SetActive(false);
        }

        if (ref_Locker != null)
        {
            ref_Locker.enabled = true;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void bonusClick()
    {
        if (soundController != null)
        {
            soundController.ButtonSoundPlay();
        }
        ref_congratsPanel.SetActive(true);
    }
}
