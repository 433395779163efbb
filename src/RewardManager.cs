using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class RewardManager : MonoBehaviour
{
    int coin;
    int exp;

    string loginSession;

    List<string> badges;
    List<string> shopItems;
    public Sprite[] badgeSprites;

    private static RewardManager instance;

    public int Coin { get => coin; set => coin = value; }
    public int Exp { get => exp; set => exp = value; }

    // Start is called before the first frame update
    void Start()
    {
        //read files to be used in the class i.e: the number of badges, items, login session and hide the pop up
        string[] allBadges = File.ReadAllLines("C:/loads/features/Badges.txt");
        string[] allItems = File.ReadAllLines("C:/loads/features/Shop.txt");
        string[] session = File.ReadAllLines("7361766573/4c6f67696e53657373696f6e.txt");

        badges = new List<string>();
        shopItems = new List<string>();

        List<string> loginSession = new List<string>();

        loginSession.AddRange(session[0].Split(','));

        instance = this;
        coin = 0;
        exp = 0;

        this.loginSession = loginSession[0];
        GameObject.Find("BadgePopUp").transform.localScale = new Vector3(0, 0, 0);
        

        //split the files into components of lists
        for (int i = 0; i < allBadges.Length; i++)
        {
            badges.AddRange(allBadges[i].Split(','));
        }

        

        for (int i = 0; i < allItems.Length; i++)
        {
            shopItems.AddRange(allItems[i].Split(','));
        }


    }

    //to read all data from files
    List<string> readFile(string path, bool isPlayerData)
    {
        string[] data = File.ReadAllLines(path);
        List<string> contents = new List<string>();


        //if the reading is for player's file, pass only the relevant part of the file. else read all the file
        for(int i = 0; i < data.Length; i++)
        {
            if (isPlayerData == true)
            {
                if (data[i].Split(',')[0] == loginSession)
                {
                    contents.AddRange(data[i].Split(','));
                }
            }
            else
            {
                contents.AddRange(data[i].Split(','));
            }
            
        }

        return contents;
    }

    //to award player the badge if they completed within 10 minutes (600 sec), and earned at least 70%
    public void giveFastBadge(int score, int timeUsed)
    {
        List<string> playerBadges = new List<string>();

        //pass all the player's badge contents to the list
        playerBadges = readFile("7361766573/506c617965724261646765.txt", true);

        //player must not already received this badge
        if(score >= 70 && timeUsed <= 600 && playerBadges[1] != "1")
        {
            //update file and show pop up
            rewriteBadgeList(playerBadges, 1);

            showBadgePopUp(1);
        }


    }

    //method to give badge if player earned 100 scores
    public void givePerfectBadge(int score)
    {
        List<string> playerBadges = new List<string>();
        playerBadges = readFile("7361766573/506c617965724261646765.txt", true);

        if (score == 100 && playerBadges[2] != "1")
        {
            //update file and show pop up
            rewriteBadgeList(playerBadges, 2);

            showBadgePopUp(2);
        }


    }

    //method to give badge if player buys something more than 10,000 coins
    public void giveRichBadge(int coinsUsed)
    {

        List<string> playerBadges = new List<string>();
        playerBadges = readFile("7361766573/506c617965724261646765.txt", true);

        if(coinsUsed > 10000 && playerBadges[3] != "1")
        {
            //update file and show pop up
            rewriteBadgeList(playerBadges, 3);

            showBadgePopUp(3);
        }
        


    }

    //give badge if unlocked all the avatars
    public void giveAvatarBadge(string inventory)
    {
        List<string> playerBadges = new List<string>();
        List<string> playerShopItems = new List<string>();
        playerBadges = readFile("7361766573/506c617965724261646765.txt", true);
        playerShopItems.AddRange(inventory.Split(','));

        int totalAvatar = 0;
        bool hasAvatar = true;
        for(int i = 0; i < shopItems.Count; i += 3)
        {
            if (shopItems[i].Contains("Avatar"))
            {
                totalAvatar++;
            }
               
        }

        for(int i = 1; i <= totalAvatar; i++)
        {
            if(playerShopItems[i] == "0")
            {
                hasAvatar = false;
                break;
            }
        }

        //update file and show pop up if all avatars are unlocked
        if (playerBadges[4] != "1" && hasAvatar == true)
        {
            rewriteBadgeList(playerBadges, 4);

            showBadgePopUp(4);
        }

    }

    //method to give badge if used time stop or time revert
    public void giveFirstItemBadge(List<string> itemUsed)
    {
        List<string> playerBadges = new List<string>();
        playerBadges = readFile("7361766573/506c617965724261646765.txt", true);

        if(itemUsed[1] == "1" || itemUsed[2] == "1")
        {
            if (playerBadges[5] != "1")
            {
                //update file and show pop up
                rewriteBadgeList(playerBadges, 5);
                
                showBadgePopUp(5);
            }
        }


    }
    public void giveWarriorBadge(string progress)
    {
        List<string> playerBadges = new List<string>();
        List<string> playerProgress = new List<string>();
        playerBadges = readFile("7361766573/506c617965724261646765.txt", true);
        playerProgress.AddRange(progress.Split(','));

        if(playerProgress.Count >= 18 && playerBadges[6] != "1")
        {
            //update file and show pop up
            rewriteBadgeList(playerBadges, 6);

            showBadgePopUp(6);
        }


    }

    public void givePopBadge(int timesCorrect)
    {
        List<string> playerBadges = new List<string>();
        playerBadges = readFile("7361766573/506c617965724261646765.txt", true);

        if(timesCorrect >= 10 && playerBadges[7] != "1")
        {
            //update file and show pop up
            rewriteBadgeList(playerBadges, 7);
            
            showBadgePopUp(7);
        }


    }

    //give badge if player has 99 of any item that is not an avatar
    public void giveShopaholicBadge(string inventory)
    {
        List<string> playerBadges = new List<string>();
        List<string> playerShopItems = new List<string>();
        playerBadges = readFile("7361766573/506c617965724261646765.txt", true);
        playerShopItems.AddRange(inventory.Split(','));

        int totalAvatar = 0;
        int totalNonAvatar = 0;

        for (int i = 0; i < shopItems.Count; i += 2)
        {
            if (shopItems[i].Contains("Avatar"))
            {
                totalAvatar++;
            }
            else
            {
                totalNonAvatar++;
            }
        }

        //go through the player's items to know how many they have, if reached 99 and badge haven't been earned, update file and show pop up
        for(int i = (totalAvatar + 1); i < playerShopItems.Count; i++)
        {
            if(playerShopItems[i] == "99"  && playerBadges[8] != "1")
            {
                rewriteBadgeList(playerBadges, 8);
                
                showBadgePopUp(8);
            }

            
        }


    }

    //method to give badge if played 10 games with score of 80% or above
    public void giveStraightBadge(string progress)
    {
        List<string> playerBadges = new List<string>();
        List<string> playerProgress = new List<string>();
        playerBadges = readFile("7361766573/506c617965724261646765.txt", true);
        playerProgress.AddRange(progress.Split(','));

        //count number of games of 80% or above
        int count = 0;

        for(int i = 4; i < playerProgress.Count; i += 3)
        {
            if(int.Parse(playerProgress[i]) >= 80)
            {
                count++;
            }
        }


        //update file and show pop up if at least 10 games
        if(playerBadges[9] != "1" && count >= 10)
        {
            rewriteBadgeList(playerBadges, 9);
            
            showBadgePopUp(9);
        }


    }

    //method to give the 3 levels
    public void giveLevelBadge(int level)
    {
        List<string> playerBadges = new List<string>();
        playerBadges = readFile("7361766573/506c617965724261646765.txt", true);

        if(level >= 100 && playerBadges[12] != "1")
        {
            playerBadges[12] = "1";
            rewriteBadgeList(playerBadges, 12);
            
            showBadgePopUp(12);
            return;
        }

        if (level >= 50 && playerBadges[11] != "1")
        {
            rewriteBadgeList(playerBadges, 11);
            
            showBadgePopUp(11);
            return;
        }

        if (level >= 25 && playerBadges[10] != "1")
        {
            rewriteBadgeList(playerBadges, 10);
            
            showBadgePopUp(10);
            
        }
    }

    //method to save the player's coin and exp after game end
    public void saveExpCoin(int expIncrement, int coinIncrement)
    {
        List<string> playerExpCoin = new List<string>();
        playerExpCoin = readFile("7361766573/506c61796572457870436f696e.txt", true);

        int currentExp = int.Parse(playerExpCoin[1]);
        int currentCoin = int.Parse(playerExpCoin[2]);

        currentExp += expIncrement;
        currentCoin += coinIncrement;

        updateFiles("7361766573/506c61796572457870436f696e.txt", loginSession + "," + LevelManager.getInstance().levelUp(currentExp) + "," + currentCoin);

    }

    //method to update files based on string containing the expected values in updated file, and the player file path
    void updateFiles(string path, string data)
    {
        string[] fileContent = File.ReadAllLines(path);

        using (StreamWriter sw = new StreamWriter(path, false))
        {
            for(int i = 0; i < fileContent.Length; i++)
            {
                if (fileContent[i].Split(',')[0] == loginSession)
                {
                    fileContent[i] = data;
                }
                sw.WriteLine(fileContent[i]);
                
            }
        }
    }

    //method to update and show pop up of the badge, need the index of the badge to update the corresponding image and text developed to show the badge player got
    void showBadgePopUp(int badgeIndex)
    {
        GameObject.Find("BadgePopUp").transform.localScale = new Vector3(1, 1, 1);
        //update image
        GameObject.Find("NewBadgeImage").GetComponent<Image>().sprite = badgeSprites[badgeIndex - 1];
        //update text
        GameObject.Find("NewBadgeText").GetComponent<Text>().text = "You've got a new badge:\n" + badges[(badgeIndex - 1) * 2] + "!";

        GameObject.Find("Managers").GetComponent<SoundManager>().playPositiveSound();
    }

    public void closeBadgePopUp()
    {
        GameObject.Find("BadgePopUp").transform.localScale = new Vector3(0, 0, 0);
    }

    //method to add newly earned badge to the file
    void rewriteBadgeList(List<string> badgeContents, int index)
    {
        badgeContents[index] = "1";
        string dataToWrite = "";

        for(int i = 0; i < badgeContents.Count; i++)
        {
            dataToWrite += badgeContents[i];

            if(i != (badgeContents.Count - 1))
            {
                dataToWrite += ",";
            }
        }

        updateFiles("7361766573/506c617965724261646765.txt", dataToWrite);
    }

    public static RewardManager getInstance()
    {
        return instance;
    }
}
