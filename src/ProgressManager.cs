using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ProgressManager : MonoBehaviour
{

    //all the progress of the player
    List<string> playerProgress;
    
    //player's badge entry, each value after [0] represents whether the badge is earned or not
    List<string> playerBadges;

    //all badges list + description
    List<string> allBadges;

    //to know which player, away from split
    string loginSession;

    //to know whether the achievement list has been shown
    bool listIsShown;

    //bind sprite to the array
    public Sprite[] badgeImage;

    private static ProgressManager instance;

    //bind objects
    public GameObject achievementButton;
    public GameObject achievementPosition;

    //public values
    public List<string> PlayerBadges { get => playerBadges; }

    void Start()
    {
        instance = this;
        
        //get all player files, login session file and badges file
        string[] progress = File.ReadAllLines("7361766573/506c6179657250726f6772657373.txt");
        string[] badges = File.ReadAllLines("7361766573/506c617965724261646765.txt");
        string[] loginSessions = File.ReadAllLines("7361766573/4c6f67696e53657373696f6e.txt");
        string[] allBadgesFiles = File.ReadAllLines("C:/loads/features/Badges.txt");

        List<string> session = new List<string>();

        playerProgress = new List<string>();
        playerBadges = new List<string>();
        allBadges = new List<string>();

        // add all the player's data to another data set
        session.AddRange(loginSessions[0].Split(','));
        loginSession = session[0];

        int playerDone;
        int highestScore;

        for (int i = 0; i < allBadgesFiles.Length; i++)
        {
            allBadges.AddRange(allBadgesFiles[i].Split(','));
        }

        //pass the part of the file that belongs to the player to another list
        for (int i = 0; i < progress.Length; i++)
        {
            if (progress[i].Split(',')[0] == loginSession)
            {
                playerProgress.AddRange(progress[i].Split(','));
                playerBadges.AddRange(badges[i].Split(','));
            }
            
        }

        //get the player's progress in badges and set the text
        playerDone = 0;
        for(int i = 1; i < playerBadges.Count; i++)
        {
            if(playerBadges[i] == "1")
            {
                playerDone++;
            }
        }

        GameObject.Find("AchievementPercent").GetComponent<Text>().text = (Mathf.FloorToInt(100 * playerDone / allBadgesFiles.Length)) + "%";
        GameObject.Find("AchievementProgress").GetComponent<Text>().text = playerDone + "/" + allBadgesFiles.Length;
        GameObject.Find("AchievementBar").GetComponent<HealthBar>().SetMaxHealth(allBadgesFiles.Length);
        GameObject.Find("AchievementBar").GetComponent<HealthBar>().SetHealth(playerDone);

        highestScore = 0;
        //get the player's highest score
        for(int i = 4; i < playerProgress.Count; i += 3)
        {
            if(int.Parse(playerProgress[i]) > highestScore)
            {
                highestScore = int.Parse(playerProgress[i]);
            }
        }

        GameObject.Find("HighScoreText").GetComponent<Text>().text = highestScore.ToString();



        //hide all the popups
        GameObject.Find("AchievementPanel").transform.localScale = new Vector3(0, 0, 0);
        GameObject.Find("BadgeDetails").transform.localScale = new Vector3(0, 0, 0);
        GameObject.Find("StatisticsPanel").transform.localScale = new Vector3(0, 0, 0);
        GameObject.Find("CloseButton").transform.localScale = new Vector3(0, 0, 0);

        
    }

    //method to close all the panels
    public void closePanels()
    {
        GameObject.Find("AchievementPanel").transform.localScale = new Vector3(0,0,0);
        GameObject.Find("StatisticsPanel").transform.localScale = new Vector3(0, 0, 0);
        GameObject.Find("CloseButton").transform.localScale = new Vector3(0, 0, 0);
    }

    //method to hide details of badges
    public void hideDetails()
    {
        GameObject.Find("BadgeDetails").transform.localScale = new Vector3(0, 0, 0);
    }

    //show all the achievements that the player has earned, ones that they haven't earned will have a darker image
    public void showAchievements()
    {
        //show the panel and the close button
        GameObject.Find("AchievementPanel").transform.localScale = new Vector3(1, 1, 1);
        GameObject.Find("CloseButton").transform.localScale = new Vector3(1, 1, 1);

        if(listIsShown == false)
        {
            //adjust the height so that all the badges can be shown with scrolling
            RectTransform rt = GameObject.Find("AchievementContent").GetComponent<RectTransform>();
            if ((playerBadges.Count - 1) > 5)
            {
                rt.sizeDelta = new Vector2(rt.sizeDelta.x, 300 + (playerBadges.Count - 6) * 75);
            }
            else
            {
                rt.sizeDelta = new Vector2(rt.sizeDelta.x, 300);
            }

            //go through all badges and render the images to the panel
            for (int i = 0; i < badgeImage.Length; i++)
            {
                GameObject go = Instantiate(achievementButton, achievementPosition.transform);
                Image setImage = GameObject.Find("BadgeImage").GetComponent<Image>();
                Text badgeName = GameObject.Find("BadgeName").GetComponent<Text>();
                GameObject badgeStatus = GameObject.Find("Obtained");

                //the names of the object cant be the same so as to differentiate the badges when they are clicked
                badgeName.name = badgeName.name + i;
                setImage.name = setImage.name + i;
                badgeStatus.name = badgeStatus.name + i;
                go.name = "Achievement" + i;

                badgeName.text = allBadges[i * 2];
                setImage.sprite = badgeImage[i];
                go.transform.parent = GameObject.Find("AchievementContent").transform;

                //show badges that have been earned and darken those that weren't earned yet
                if(playerBadges[i + 1] == "1")
                {
                    badgeStatus.transform.localScale = new Vector3(1, 1, 1);
                    setImage.gameObject.GetComponent<Image>().color = new Color(1f, 1f, 1f);
                }
                else
                {
                    badgeStatus.transform.localScale = new Vector3(0, 0, 0);
                    setImage.gameObject.GetComponent<Image>().color = new Color(0f, 0f, 0f, 0.75f);
                }

                go.transform.position = new Vector2(go.transform.position.x, go.transform.position.y - (i * 110) + ((playerBadges.Count - 1) * 35));



            }

            //update the boolean so the achievements wont be duplicated
            listIsShown = true;
        }
    }

    //method to show the statistics of the player
    public void showStatistics()
    {

        RectTransform rt = GameObject.Find("Content").GetComponent<RectTransform>();
        RectTransform detailRT = GameObject.Find("AllDataText").GetComponent<RectTransform>();
        //show the panel and close button
        GameObject.Find("StatisticsPanel").transform.localScale = new Vector3(1, 1, 1);
        GameObject.Find("CloseButton").transform.localScale = new Vector3(1, 1, 1);

        Text textArea = GameObject.Find("AllDataText").GetComponent<Text>(); ;
        List<int> scores = new List<int>();
        List<int> timeTakenList = new List<int>();
        List<string> modes = new List<string>();

        string content = "";

        int maxScore = 0;
        int minScore = 0;
        int minTime = 0;
        int maxTime = 0;
        float avgScore = 0;
        float avgTime = 0;


        rt.sizeDelta = new Vector2(rt.sizeDelta.x, 66.5f);
        detailRT.sizeDelta = new Vector2(detailRT.sizeDelta.x, 66.5f);

        //if player list has content, split them accordingly and add to all the different lists
        if (playerProgress.Count != 3)
        {
            //adjust height again
            rt.sizeDelta = new Vector2(rt.sizeDelta.x, 66.5f * (playerProgress.Count - 2) / 3);
            detailRT.sizeDelta = new Vector2(detailRT.sizeDelta.x, 66.5f * (playerProgress.Count - 2) / 3);
            maxScore = 0;
            minScore = 100;
            minTime = GlobalSettings.TIME_LIMIT;
            maxTime = 0;
            for (int i = 3; i < playerProgress.Count; i++)
            {
                modes.Add(playerProgress[i]);
                content += "Mode: " + playerProgress[i] + "\n";
                i++;
                scores.Add(int.Parse(playerProgress[i]));
                content += "Score: " + playerProgress[i] + "%\n";
                i++;
                timeTakenList.Add(int.Parse(playerProgress[i]));
                content += "Time: " + changeTimeFormat(int.Parse(playerProgress[i])) + "\n-------------------------------------------------\n";
            }

            textArea.text = content;
            for (int i = 0; i < scores.Count; i++)
            {
                if (scores[i] > maxScore)
                {
                    maxScore = scores[i];
                }
                if (timeTakenList[i] < minTime)
                {
                    minTime = timeTakenList[i];
                }
                if (scores[i] < minScore)
                {
                    minScore = scores[i];
                }
                if (timeTakenList[i] > maxTime)
                {
                    maxTime = timeTakenList[i];
                }
                avgScore += scores[i];
                avgTime += timeTakenList[i];
            }

            avgScore /= scores.Count;
            avgTime /= timeTakenList.Count;
        }

        GameObject.Find("StatisticsText").GetComponent<Text>().text = maxScore + "%\n" + minScore + "%\n\n" + changeTimeFormat(minTime) + "\n" + changeTimeFormat(maxTime) + "\n\n" + avgScore + "%\n" + (changeTimeFormat(avgTime));
    }

    //method to change time into normal format i.e: minutes:seconds
    string changeTimeFormat(float time)
    {
        float minutes = Mathf.FloorToInt(time / 60);
        float seconds = Mathf.FloorToInt(time % 60);

        return string.Format("{0:00}:{1:00}", minutes, seconds);
    }


    public void backToDashboard()
    {
        SceneManager.LoadScene("Dashboard");
    }

    public static ProgressManager getInstance()
    {
        return instance;
    }
}
