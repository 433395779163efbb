using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PopUpManager : MonoBehaviour
{

    private static PopUpManager instance;

    // Start is called before the first frame update
    void Start()
    {
        instance = this;
        hidePopUp();
    }

    //to remove pop up from screen
    public void hidePopUp()
    {
        GameObject.Find("PopUp").transform.localScale = new Vector3(0, 0, 0);
        GameObject.Find("Confirmation").transform.localScale = new Vector3(0, 0, 0);
        GameObject.Find("OKButton").transform.localScale = new Vector3(0, 0, 0);
        
    }

    //to show pop up on the screen, require notification text and whether the notification is a confirmation
    public void showPopUp(string notificationText, bool isConfirmation)
    {
        GameObject.Find("PopUp").transform.localScale = new Vector3(1, 1, 1);
        GameObject.Find("Notification").GetComponent<Text>().text = notificationText;

        //if it is a confirmation notification, show the yes and no buttons. else just the ok button
        if(isConfirmation == true)
        {
            GameObject.Find("OKButton").transform.localScale = new Vector3(0, 0, 0);
            GameObject.Find("Confirmation").transform.localScale = new Vector3(1, 1, 1);
        }
        else
        {
            GameObject.Find("OKButton").transform.localScale = new Vector3(1, 1, 1);
            GameObject.Find("Confirmation").transform.localScale = new Vector3(0, 0, 0);
        }


    }

    public static PopUpManager getInstance()
    {
        return instance;
    }
}
