/*
 * Simple message popup: InitPopUp writes the title, message and button label into its Text fields,
 * and BackBtn destroys the whole popup object.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopUp : MonoBehaviour 
{
    public Text title_txt;
    public Text msg_txt;
    public Text btn_txt;



    public void InitPopUp(string title,  string msg, string btnText, string backBtnAction) 
    {

        title_txt.text              = title.ToString();
        msg_txt.text                = msg.ToString();
        btn_txt.text                = btnText.ToString();

    }
    public void BackBtn() 
    {
        Destroy(this.gameObject);
    }
}
