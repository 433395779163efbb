using System.Collections.Generic;
using UnityEngine;
using System.IO;
using System;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class InventoryManager : MonoBehaviour
{
    //Date: 16-07-2020
    //Function: Store all the player's inventory :O 

    private Text quantityText;
    private int inventoryRows = 1;
    private GameObject border;
    private GameObject selectedBorder;


    //note: this one does't really need to be private, but it just plays safe if it's private
    private List<String> playerInventory;
    private List<String> avatars;
    private List<String> items;
    private String loginSession;

    //note: not using singleton pattern on purpose
    private static InventoryManager instance;

    public GameObject itemButton;
    public GameObject avatarButton;

    public Sprite[] itemSprite;
    public Sprite[] avatarSprite;

    //getter & setter
    public List<String> PlayerInventory { get => playerInventory; set => playerInventory = value; }
    public List<String> Avatars { get => avatars; set => avatars = value; }
    public List<String> Items { get => items; set => items = value; }

    // Start is called before the first frame update
    void Start()
    {
        //string to item/ avatar

        //check how many items/ avatars there are
        instance = this;
        Text nameText = GameObject.Find("NameText").GetComponent<Text>();
        Text descText = GameObject.Find("DescriptionText").GetComponent<Text>();
        GameObject image = GameObject.Find("DetailImage");
        GameObject useButton = GameObject.Find("UseButton");

        image.transform.localScale = new Vector3(0,0,0);
        descText.transform.localScale = new Vector3(0,0,0);
        nameText.transform.localScale = new Vector3(0, 0, 0);
        useButton.transform.localScale = new Vector3(0,0,0);


        String[] fileSession = File.ReadAllLines(@"7361766573/4c6f67696e53657373696f6e.txt");
        String[] fileInventory = File.ReadAllLines(@"7361766573/506c61796572496e76656e746f7279.txt");
        String[] fileShop = File.ReadAllLines(@"C:/loads/features/Shop.txt");


        //these several lines of code read login session's info
        List<String> loginSessionData = new List<String>();
        loginSessionData.AddRange(fileSession[0].Split(','));

        //preparations...
        playerInventory = new List<String>();
        avatars = new List<String>();
        items = new List<String>();
        loginSession = loginSessionData[0];

        //this breaks down all line in playerInventory.txt savedata, & put them into one list as long as it's the player's id line
        for (int i = 0; i < fileInventory.Length; i++)
        {
            if (fileInventory[i].Split(',')[0] == loginSession)
            {
                playerInventory.AddRange(fileInventory[i].Split(','));
            }
        }

        //fill in the avatars & items list, so it could be shown separately in the UI
        for (int i = 0; i < fileShop.Length; i++)
        {
            if (fileShop[i].Contains("Avatar"))
            {
                avatars.Add(playerInventory[i + 1]);
            }
            else
            {
                items.Add(playerInventory[i + 1]);
            }
        }

        //shows items & avatars in player's inventory
        showItems(items, itemSprite, "Item", itemButton);      
        showItems(avatars, avatarSprite, "Avatar", avatarButton);
    }

    //this function shows the player's current items/avatars
    //input: Items/Avatars List, sprites, item's name (prefab name), and the button itself
    private void showItems(List<String> inventory, Sprite[] imageFile, String objectName, GameObject button)
    {
        int j = 0;
        Transform itemPosition = GameObject.Find("ItemPosition").GetComponent<Transform>();

        //this creates buttons ingame to show what items/avatars the player currently have
        //it creates all the buttons, and it will automatically adjust to grid position
        //the item's quantity & borders are also being attached
        //the position of the item in the inventory is also checked:
        //items: row = 4, x,y transform = 175
        //avatars: row = 4, x,y transform = 175
        if (inventory.Count != 0)
        {
            for (int i = 0; i < inventory.Count; i++)
            {

                if (inventory[i] != "0")
                {
                    GameObject item = Instantiate(button);


                    border = GameObject.Find(objectName+"Border");
                    selectedBorder = GameObject.Find(objectName + "Selected");

                    item.transform.parent = GameObject.Find("InventoryContent").transform;
                    item.name = objectName + i;

                    border.name += i;
                    selectedBorder.name += i;
                    selectedBorder.transform.localScale = new Vector3(0, 0, 0);

                    item.GetComponent<Image>().sprite = imageFile[i];

                    if (objectName == "Item")
                    {
                        quantityText = GameObject.Find("ItemQuantity").GetComponent<Text>();
                        quantityText.name += i;
                        quantityText.text = "x" + items[i];
                    }


                    else if (items.Count != 0 && j == 0)
                    {
                        //checking avatar's position, & putting a space between avatar and item
                        GameObject makeSpace = null;

                        for (int i2 = 0; i2 < items.Count; i2++)
                        {
                            if (GameObject.Find("Item"+i2) != null)
                            {
                                makeSpace = GameObject.Find("Item" + i2);
                                itemPosition.transform.position = new Vector2(itemPosition.position.x, makeSpace.transform.position.y - (j + 1) * 175);
                            }
                        }
                    }

                    //row: 4
                    //x transform: 175
                    if (j % 4 == 0)
                    {
                        itemPosition.transform.position = new Vector2(itemPosition.position.x, itemPosition.position.y - (j / 4) * 175);

                        if ((j / 4) > 0)
                        {
                            inventoryRows++;
                        }

                        j = 0;
                    }

                    item.transform.position = new Vector2(itemPosition.position.x + j * 175, itemPosition.position.y);
                    item.transform.localScale = new Vector3(1, 1, 1);
                    j++;
                }
            }
        }

        if (inventoryRows > 3)
        {
            //setting content box's height
            RectTransform content = GameObject.Find("InventoryContent").GetComponent<RectTransform>();
            content.sizeDelta = new Vector2(content.sizeDelta.x, 300 + ((inventoryRows - 3) * 150));
        }
    }

    //this function is attached to a Use button
    //it will check what items are current selected, use that item, and reduce the quantity of that item
    //conditions: an item can only be used once, if quantity == 0, item's use button will be hidden
    public void useItem()
    {
        //read playerInventory
        String[] fileInventory = File.ReadAllLines(@"7361766573/506c61796572496e76656e746f7279.txt");

        //read login session data
        String[] fileSession = File.ReadAllLines(@"7361766573/4c6f67696e53657373696f6e.txt");

        List<String> loginSessionData = new List<String>();
        loginSessionData.AddRange(fileSession[0].Split(','));

        //find which item is selected
        for (int i = 0; i < items.Count; i++)
        {
            if (GameObject.Find("Item"+i) != null && GameObject.Find("Item"+i).GetComponent<DetailViewer>().IsSelected)
            {
                for (int i2 = 1; i2 < loginSessionData.Count; i2++)
                {
                    if (i == i2-1)
                    {
                        //check if the item is already used, an item can only be used once
                        if (loginSessionData[i2] == "0")
                        {
                            //reducing item quantity
                            playerInventory[i + avatars.Count+1] = (int.Parse(playerInventory[i + avatars.Count + 1]) - 1).ToString();

                            //make a new line to rewrite playerInventory text file
                            //find login's id to replace the line
                            for (int i3 = 0; i3 < fileInventory.Length; i3++)
                            {
                                if (fileInventory[i3].Split(',')[0] == loginSession)
                                {
                                    fileInventory[i3] = loginSession;

                                    for (int i4 = 1; i4 < playerInventory.Count; i4++)
                                    {
                                        fileInventory[i3] += "," + playerInventory[i4];
                                    }
                                }
                            }

                            //write file
                            using (StreamWriter sw = new StreamWriter(@"7361766573/506c61796572496e76656e746f7279.txt", false))
                            {
                                for (int i3 = 0; i3 < fileInventory.Length; i3++)
                                {

                                    sw.WriteLine(fileInventory[i3]);
                                }
                            }

                            //mark the item as used in the login session
                            loginSessionData[i2] = "1";

                            //write file
                            using (StreamWriter sw = new StreamWriter(@"7361766573/4c6f67696e53657373696f6e.txt", false))
                            {
                                sw.WriteLine(loginSessionData[0] + "," + loginSessionData[1] + "," + loginSessionData[2]);
                                sw.WriteLine(loginSessionData[0]);
                            }

                            //check badge rewards
                            RewardManager.getInstance().giveFirstItemBadge(loginSessionData);

                            //update quantity data in the panel
                            GameObject.Find("ItemQuantity" + i).GetComponent<Text>().text = "x" + playerInventory[i + avatars.Count + 1];

                            //item can't be used anymore, hide the button
                            if (GameObject.Find("ItemQuantity" + i).GetComponent<Text>().text == "x0")
                            {
                                GameObject.Find("UseButton").transform.localScale = new Vector3(0, 0, 0);
                            }

                            PopUpManager.getInstance().showPopUp("Item used successfully!", false);
                            GameObject.Find("Managers").GetComponent<SoundManager>().playObtainSound();
                        }

                        else
                        {
                            PopUpManager.getInstance().showPopUp("You can't use the same item twice at once!", false);
                            GameObject.Find("Managers").GetComponent<SoundManager>().playNegativeSound();
                        }
                    }
                }
            }
            
        }
    }

    //come back to dashboard
    public void backToDashboard()
    {
        SceneManager.LoadScene("Dashboard");
    }

    public static InventoryManager getInstance()
    {
        return instance;
    }
}
