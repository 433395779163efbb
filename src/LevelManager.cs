using System.Collections.Generic;
using UnityEngine;
using System;
using System.IO;
using UnityEngine.UI;

public class LevelManager : MonoBehaviour
{
    //Date: 06-07-2020
    //Task: player's progress

    private int[] level;
    private int playerLevel;
    private int playerExp;
    private bool isSelected;
    private String loginSession;
    private List<String> playerData; 

    //note: not using singleton pattern on purpose
    private static LevelManager instance;

    //setter & getter
    public int[] Level { get => level; set => level = value; }

   //initiate first, because score panel can't use Start function
   public void initiate()
    {
        instance = this;
        //setting level
        level = new int[100];

        //level exp for each level, starts at 30, increse exp by 50 every level
        for (int i = 0; i < 100; i++)
        {
            level[i] = 30 + (i * 50);
        }

        //rading playerExp & login session

        String[] fileExp = File.ReadAllLines(@"7361766573/506c61796572457870436f696e.txt");
        String[] fileSession = File.ReadAllLines(@"7361766573/4c6f67696e53657373696f6e.txt");
        String[] filePlayerData = File.ReadAllLines(@"7361766573/506c6179657244617461.txt");

        List<String> sessionData = new List<String>();
        List<String> expData = new List<String>();
        playerData = new List<String>();

        //read playersession, to get the nim
        sessionData.AddRange(fileSession[0].Split(','));

        //read playerEXPcoin and playerData
        //only append the line if it's the nim's line
        for (int i = 0; i < fileExp.Length; i++)
        {
            if (fileExp[i].Split(',')[0] == sessionData[0])
            {
                expData.AddRange(fileExp[i].Split(','));
            }
        }

        for (int i = 0; i < filePlayerData.Length; i++)
        {
            if (filePlayerData[i].Split(',')[0] == sessionData[0])
            {
                playerData.AddRange(filePlayerData[i].Split(','));
            }
        }


        playerLevel = int.Parse(playerData[2]);
        playerExp = int.Parse(expData[2]);
        loginSession = sessionData[0];
    }

    //function that will level the player up when its score is enough
    //called everytime the player received exp
    public int levelUp(int exp)
    {
        //if the player is at max level, don't even bothered to continue
        if (playerLevel >= 100)
        {
            return exp;
        }

        //if exp is enough, level up & decrease the exp
        if (exp >= level[playerLevel-1])
        {
            while (playerLevel < 100 && exp >= level[playerLevel-1])
            {
                //subtract exp by current level's exp
                exp -= level[playerLevel-1];

                //increase player Level by 1
                playerLevel+=1;

            }

            //give badges
            RewardManager.getInstance().giveLevelBadge(playerLevel);

            //rewrite all data
            String[] fileLine = File.ReadAllLines(@"7361766573/506c6179657244617461.txt");

            //rewrite player's data
            using (StreamWriter sw = new StreamWriter(@"7361766573/506c6179657244617461.txt", false))
            {
                for (int i = 0; i < fileLine.Length; i++)
                {
                    //find the line that matches the player's nim & modify it with the new data (mostly level up)
                    if (fileLine[i].Split(',')[0] == loginSession)
                    {
                        fileLine[i] = playerData[0] + "," + playerData[1] + "," + playerLevel + "," + playerData[3] + "," + playerData[4];
                    }

                    //write the whole file back (so the finisher & node set is still stored :D)
                    sw.WriteLine(fileLine[i]);
                }
            }

            //level up pop up
            GameObject.Find("LevelPopUp").transform.localScale = new Vector3(1,1,1);
            GameObject.Find("LevelText").GetComponent<Text>().text = playerLevel.ToString();
            GameObject.Find("LevelUpText").GetComponent<Text>().text = "Congrats!\nYou leveled up to Lv."+playerLevel;

            SoundManager.getInstance().playPositiveSound();
          }

        return exp;
    }

    public void hideLevelPopUp()
    {
        GameObject.Find("LevelPopUp").transform.localScale = new Vector3(0, 0, 0);
    }

    public static LevelManager getInstance()
    {
        return instance;
    }
}
