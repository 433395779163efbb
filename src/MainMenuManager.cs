using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenuManager : MonoBehaviour
{
    //Date: 30-06-2020
    //Task: managing main menu panel

    //instance (singleton pattern)
    private static MainMenuManager instance;
    void Start()
    {
        //check first if the instance is empty
        if (instance == null)
        {
            instance = this;

            //hide other panel except main
            backToMenu();

            //in case player goes to dashboard, then press back, the login code can't be the same
            SaveManager.getInstance().setLoginSession("0");
        }
    }

    public static MainMenuManager getInstance()
    {
        return instance;
    }

    //new panel
    public void newGame()
    {
        GameObject.Find("MainPanel").transform.localScale = new Vector3(0, 0, 0);
        GameObject.Find("NewPanel").transform.localScale = new Vector3(1,1,1);
    }

    //load panel
    public void loadGame()
    {
        GameObject.Find("MainPanel").transform.localScale = new Vector3(0, 0, 0);
        GameObject.Find("LoadPanel").transform.localScale = new Vector3(1,1,1);
    }

    //focus character panel
     public void showCharacterPanel()
    {
        GameObject.Find("CharacterPanel").transform.localScale = new Vector3(1,1,1);
    }

    public void showCredits()
    {
        GameObject.Find("MainPanel").transform.localScale = new Vector3(0, 0, 0);
        GameObject.Find("CreditsPanel").transform.localScale = new Vector3(1, 1, 1);
    }

    //show main panel
    public void backToMenu()
    {
        GameObject.Find("MainPanel").transform.localScale = new Vector3(1, 1, 1);
        GameObject.Find("LoadPanel").transform.localScale = new Vector3(0, 0, 0);
        GameObject.Find("NewPanel").transform.localScale = new Vector3(0, 0, 0);
        GameObject.Find("CharacterPanel").transform.localScale = new Vector3(0, 0, 0);
        GameObject.Find("CreditsPanel").transform.localScale = new Vector3(0, 0, 0);
    }

    public void confirmExit()
    {
        PopUpManager.getInstance().showPopUp("Are you sure you want to close the game?", true);
    }

    //close game
    public void closeGame()
    {
        Application.Quit();
    }
}
