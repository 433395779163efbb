/*
 * Sets up the screen shown before a battle. It hides the level, tutorial and pop-up panels, then
 * reopens the levels panel and disables buttons according to the current player's third field. It
 * also pages through three tutorial sprites. SelectedMode starts as "Warm Up", and ToeflManager
 * reads it to choose the question folder and the audio folder. countFiles supplies the package
 * count that ToeflManager draws a random package from.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class PreTestManager : MonoBehaviour
{
    private bool isSelected, listIsShown;

    private string selectedMode;
    
    private Image tutorialImage;
    
    public Sprite[] tutorialSprite;

    private static PreTestManager instance;

    public string SelectedMode
    {
        get => selectedMode;
        set => selectedMode = value;
    }

    void Start()
    {
        // Setup runs only while no instance is registered. closePanels must run before
        // showBattleLevels, because showBattleLevels reopens LevelsPanel after all three panels
        // have been hidden.
        if (instance == null)
        {
            selectedMode = "Warm Up";
            
            closePanels();

            showBattleLevels();

            tutorialImage = GameObject.Find("TutorialImage").GetComponent<Image>();
        }

        instance = this;
    }

    public static PreTestManager getInstance()
    {
        return instance;
    }

    public void showBattleTutorial()
    {
        GameObject.Find("BattleTutorial").transform.localScale = new Vector3(1, 1, 1);
        tutorialImage.sprite = tutorialSprite[0];
    }

    /// <summary>
    /// The sprite steps from entry 0 to 1 to 2 and back to 0, found by comparing the current sprite
    /// with the array entries. Any other sprite also goes to entry 0, so tutorialSprite needs at
    /// least three entries.
    /// </summary>
    public void nextTutorial()
    {
        if (tutorialImage.sprite == tutorialSprite[0])
        {
            tutorialImage.sprite = tutorialSprite[1];
        }
        else if (tutorialImage.sprite == tutorialSprite[1])
        {
            tutorialImage.sprite = tutorialSprite[2];
        }
        else
        {
            tutorialImage.sprite = tutorialSprite[0];
        }
    }

    /// <summary>
    /// Steps the same cycle in reverse: 0 goes to 2, 2 goes to 1, and 1 goes to 0.
    /// </summary>
    public void previousTutorial()
    {
        if (tutorialImage.sprite == tutorialSprite[0])
        {
            tutorialImage.sprite = tutorialSprite[2];
        }
        else if (tutorialImage.sprite == tutorialSprite[1])
        {
            tutorialImage.sprite = tutorialSprite[0];
        }
        else
        {
            tutorialImage.sprite = tutorialSprite[1];
        }
    }

    public void showBattleLevels()
    {
        string[] dataPlayer = File.ReadAllLines(@"7361766573/506c6179657244617461.txt");
        string[] dataSession = File.ReadAllLines(@"7361766573/4c6f67696e53657373696f6e.txt");
        List<string> koleksiPlayer = new List<string>();
        List<string> session = new List<string>();

        session.AddRange(dataSession[0].Split(','));

        for (int i = 0; i < dataPlayer.Length; i++)
        {
            if (dataPlayer[i].Split(',')[0] == session[0])
            {
                koleksiPlayer.AddRange(dataPlayer[i].Split(','));
            }
        }
        
        GameObject.Find("LevelsPanel").transform.localScale = new Vector3(1, 1, 1);

        // The player's third field gates each button. With a value of 30, only Reading is
        // disabled. This method sets interactable to false only and never re-enables a button.
        if (int.Parse(koleksiPlayer[2]) < 10)
        {
            GameObject.Find("Listening").GetComponent<Button>().interactable = false;
        }

        if (int.Parse(koleksiPlayer[2]) < 25)
        {
            GameObject.Find("Structure").GetComponent<Button>().interactable = false;
        }

        if (int.Parse(koleksiPlayer[2]) < 50)
        {
            GameObject.Find("Reading").GetComponent<Button>().interactable = false;
        }
    }

    public void closePanels()
    {
        GameObject.Find("LevelsPanel").transform.localScale = new Vector3(0, 0, 0);
        GameObject.Find("BattleTutorial").transform.localScale = new Vector3(0, 0, 0);
        GameObject.Find("LevelPopUp").transform.localScale = new Vector3(0, 0, 0);
    }

    /// <summary>
    /// Counts only the *.txt files directly in this folder. ToeflManager draws a package number
    /// from 1 up to this count.
    /// </summary>
    public int countFiles(DirectoryInfo directory)
    {
        return directory.GetFiles("*.txt").Length;
    }
}
