/*
 * Handles clicks on buttons in the quiz, mode, customization and profile screens. A click either
 * writes the button's choice into the matching manager or marks this button as the one selected in
 * its group. The IsSelected flag is what DashboardManager.saveEdits later reads to decide which
 * avatar or badge to save.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonSelector : MonoBehaviour
{
    //BUTTON IN CUSTOMIZATION
    private bool isSelected;

    public bool IsSelected { get => isSelected; set => isSelected = value; }

    //POP QUIZ
    private static ButtonSelector instance;

    void Start()
    {
        // Each instance overwrites the static reference in Start, so getInstance returns whichever
        // ButtonSelector started last.
        instance = this;
    }

    public void selectAnswer()
    {
        //Mendapatkan jawaban player dalam quiz berdasarkan teks pada tombol player memilih jawaban
        PopQuiz.getInstance().PlayerAnswer = GetComponentInChildren<Text>().text;
    }

    public void selectMode()
    {
        PreTestManager.getInstance().SelectedMode = name;
    }

    public void selectCustomization()
    {
        // Buttons are named Avatar<i> or Badge<i> by DashboardManager.showItems, and any name
        // without Avatar is treated as a badge. Every button in the group is unselected and reset
        // to white before this one is marked and tinted, so only one stays highlighted.
        if (name.Contains("Avatar"))
        {
            for (int i = 0; i < DashboardManager.getInstance().NumOfAvatar; i++)
            {
                if (GameObject.Find("Avatar" + i) != null)
                {
                    GameObject.Find("Avatar" + i).GetComponent<ButtonSelector>().IsSelected = false;
                    GameObject.Find("Avatar" + i).GetComponent<Image>().color = new Color(1,1,1);
                }
            }
        }
        else
        {
            for (int i = 0; i < DashboardManager.getInstance().NumOfBadge; i++)
            {
                if (GameObject.Find("Badge" + i) != null)
                {
                    GameObject.Find("Badge" + i).GetComponent<ButtonSelector>().IsSelected = false;
                    GameObject.Find("Badge" + i).GetComponent<Image>().color = new Color(1, 1, 1);
                }
            }
        }
        IsSelected = true;
        GetComponent<Image>().color = new Color(1, 1, 0,0.7f);
    }

    public void selectProfile()
    {
        // The six profile buttons are found by fixed names and cleared before this one is marked,
        // so exactly one profile is selected after the click.
        GameObject.Find("KnightButton").GetComponent<ButtonSelector>().IsSelected = false;
        GameObject.Find("WizzardButton").GetComponent<ButtonSelector>().IsSelected = false;
        GameObject.Find("NinjaButton").GetComponent<ButtonSelector>().IsSelected = false;
        GameObject.Find("HolyMageButton").GetComponent<ButtonSelector>().IsSelected = false;
        GameObject.Find("PirateButton").GetComponent<ButtonSelector>().IsSelected = false;
        GameObject.Find("FairyButton").GetComponent<ButtonSelector>().IsSelected = false;
        SoundManager.getInstance().buttonClick();
        IsSelected = true;
    }

    public static ButtonSelector getInstance()
    {
        return instance;
    }
}
