/*
 * Game-over screen that reuses BaseUI's buttons and shows the special offer panel on a counter
 * kept in UIController.SO_CounterGameOver.
 */
using UnityEngine;

public class GameOverUI : BaseUI {

    public GameObject specialOfferPanel;

    void Start () 
	{
		base.Start();
	}

    void OnEnable()
    {
        SpecialOfferShow();
    }

    public void SpecialOfferShow()
    {
        // The panel shows when the counter is 0 or 3, and 3 resets it to 0 before the increment.
        // Tracing 0, 1, 2, 3→0: the panel appears on the first visit and then on every third visit
        // after it.
        if(UIController.SO_CounterGameOver == 0 || UIController.SO_CounterGameOver == 3)  
        {
            specialOfferPanel.SetActive(true);
            if(UIController.SO_CounterGameOver == 3)
                UIController.SO_CounterGameOver = 0;
        }

        UIController.SO_CounterGameOver ++;
    }

	
	}
