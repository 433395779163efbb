using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class BadgeViewer : MonoBehaviour
{
    List<string> allBadges;
    int numOfBadges;
    
    //to know which badge is being selected at the moment
    private bool isSelected;

    public bool IsSelected { get => isSelected; set => isSelected = value; }

    // Start is called before the first frame update
    void Start()
    {
        List<string> loginSession;

        loginSession = new List<string>();
        allBadges = new List<string>();

        //get all badges, number of badges and the login session and store in arrays
        string[] badges = File.ReadAllLines("C:/loads/features/Badges.txt");
        string[] loginSessions = File.ReadAllLines("7361766573/4c6f67696e53657373696f6e.txt");



        loginSession.AddRange(loginSessions[0].Split(','));

        numOfBadges = badges.Length;
        for(int i = 0; i < badges.Length; i++)
        {
            allBadges.AddRange(badges[i].Split(','));
        }

        GetComponent<Button>().onClick.AddListener(showDetails);
        
        
    }

    void showDetails()
    {
        //cycling through the achievements to set the isSelected values to false
        for (int i = 0; i < numOfBadges; i++)
        {
            GameObject.Find("Achievement" + i).GetComponent<BadgeViewer>().IsSelected = false;
        }

        //current badge will have isSelected set to true, which is used when looping through to show name and image of the clicked badge
        isSelected = true;
        GameObject.Find("BadgeDetails").transform.localScale = new Vector3(1, 1, 1);
        Text badgeTitle = GameObject.Find("BadgeTitle").GetComponent<Text>();
        Text badgeDescription = GameObject.Find("DetailsText").GetComponent<Text>();
        Image badgePicture = GameObject.Find("DetailImage").GetComponent<Image>();
        
        for (int i = 0; i < numOfBadges; i++)
        {
            if(GameObject.Find("Achievement" + i).GetComponent<BadgeViewer>().IsSelected == true)
            {
                badgePicture.sprite = ProgressManager.getInstance().badgeImage[i];
                badgeTitle.text = allBadges[i * 2];
                badgeDescription.text = allBadges[(i * 2) + 1];
                //if player havent earned the badge, the image will be darkened with 0.75 alpha
                if (ProgressManager.getInstance().PlayerBadges[i + 1] == "0")
                {
                    badgePicture.color = new Color(0f, 0f, 0f, 0.75f);
                }
                else
                {
                    badgePicture.color = new Color(1f, 1f, 1f);
                }
            }
        }
    }
}
