/*
 * Builds the shop screen. Start reads a catalog where each line holds three comma-separated
 * fields. Lines containing "Avatar" count as avatars and the rest as items, and each group is
 * flattened into one list. It then loads the logged-in player's inventory row and creates one sale
 * button per entry under the avatar and item tabs. Owned avatars and maxed items are marked
 * unavailable, and the avatar tab is hidden. PurchaseManager reads the counts, lists and inventory
 * through the static instance and edits PlayerInventory in place.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Linq;
using System.IO;

public class ShopManager : MonoBehaviour
{    
    public GameObject saleButton;
    public GameObject buttonPosition;
    public Sprite[] avatarSprite;
    public Sprite[] itemSprite;
    private GameObject itemTab;
    private GameObject avatarTab;
    private int numOfItems;
    private int numOfAvatars;
    private List<string> items;
    private List<string> avatars;
    private List<string> playerInventory;
    private static ShopManager instance;

    public int NumOfItems{
        get{return numOfItems;}
        set{numOfItems = value;}
    }

    public int NumOfAvatars{
        get{return numOfAvatars;}
        set{numOfAvatars = value;}
    }

    public List<string> PlayerInventory{
        get{return playerInventory;}
        set{playerInventory = value;}
    }

    public List<string> Avatars{
        get{return avatars;}
        set{avatars = value;}
    }

    public List<string> Items{
        get{return items;}
        set{items = value;}
    }

    void Start(){
        if(instance == null)
            instance = this;

        string[] allItems = System.IO.File.ReadAllLines("C:/loads/features/Shop.txt");

        numOfAvatars = 0;
        numOfItems = 0;
        avatars = new List<string>();
        items = new List<string>();
        avatarTab = GameObject.Find("AvatarContent");
        itemTab = GameObject.Find("ItemContent");

        for(int i = 0; i < allItems.Length; i++){
            // The whole line is searched, so an item whose text contains "Avatar" is counted as an
            // avatar. Entries are numbered in file order within each group.
            if(allItems[i].Contains("Avatar")){
                numOfAvatars += 1;
                // Each line must have exactly three fields, or every later (i-1)*3 index shifts.
                avatars.AddRange(allItems[i].Split(','));
            }else{
                numOfItems += 1;
                items.AddRange(allItems[i].Split(','));
            }
        }

        string[] playerArr = System.IO.File.ReadAllLines("7361766573/506c61796572496e76656e746f7279.txt");
        string[] sessionArr = System.IO.File.ReadAllLines("7361766573/4c6f67696e53657373696f6e.txt");
        
        List<string> sessionActiveArr = new List<string>();
        playerInventory = new List<string>();

        sessionActiveArr.AddRange(sessionArr[0].Split(','));

        for(int i = 0; i < playerArr.Length; i++){
            // The matched row keeps the player id at index 0, so inventory slots start at index 1.
            if(playerArr[i].Split(',')[0] == sessionActiveArr[0]){
                playerInventory.AddRange(playerArr[i].Split(','));
            }
        }
        
        showItems(numOfAvatars, true);
        showItems(numOfItems, false);
        // checkAvailability uses GameObject.Find, so it runs while both tabs are still active,
        // before the avatar tab is hidden.
        checkAvailability();
        avatarTab.SetActive(false);
    }

    public void showAvatarTab(){
        avatarTab.SetActive(true);
        itemTab.SetActive(false);
        increaseTabSize(numOfAvatars);
        GameObject.Find("AmountPanel").transform.localScale = new Vector3(0, 0, 0);
    }

    public void showItemTab(){
        itemTab.SetActive(true);
        avatarTab.SetActive(false);
        increaseTabSize(numOfItems);
        GameObject.Find("AmountPanel").transform.localScale = new Vector3(0, 0, 0);
    }

    private void increaseTabSize(int numOfObjects){
        RectTransform rt = GameObject.Find("Content").GetComponent<RectTransform>();
        if(numOfObjects > 5){
            // The base height of 300 fits five entries, and each extra adds 150. Eight entries
            // give 300 + 3 × 150 = 750.
            rt.sizeDelta = new Vector2(rt.sizeDelta.x, 300 + (numOfObjects - 5) * 150);
        }else{
            rt.sizeDelta = new Vector2(rt.sizeDelta.x, 300);
        }
    }

    private void checkAvailability(){
        // Index 0 (the id) is skipped. Indices up to numOfAvatars are avatars, and later ones are
        // items numbered i - numOfAvatars.
        for(int i = 1; i < playerInventory.Count; i++){
            if(i <= numOfAvatars){
                if(GameObject.Find("AvatarContent") != null){
                    // Any value other than "0" counts as owned.
                    if(playerInventory[i] != "0"){
                        GameObject button = GameObject.Find("AvatarSaleButton" + i);
                        Text priceText = GameObject.Find("AvatarPriceText" + i).GetComponent<Text>();
                        Text nameText = GameObject.Find("AvatarNameText" + i).GetComponent<Text>();
                        priceText.text = "OWNED";
                        nameText.text = "";
                        button.GetComponent<Button>().interactable = false;
                    }
                }
            }else{
                if(GameObject.Find("ItemContent") != null){
                    // An item is disabled only at exactly "99", the cap purchaseItem enforces.
                    if(playerInventory[i] == "99"){
                        GameObject button = GameObject.Find("ItemSaleButton" + (i-numOfAvatars));
                        Text priceText = GameObject.Find("ItemPriceText" + (i-numOfAvatars)).GetComponent<Text>();
                        Text nameText = GameObject.Find("ItemNameText" + (i-numOfAvatars)).GetComponent<Text>();
                        priceText.text = "MAX OWNED";
                        nameText.text = "";
                        button.GetComponent<Button>().interactable = false;
                    }
                }
            }
        }
    }

    private void showItems(int numOfObjects, bool isAvatar){
        for(int i = 1; i <= numOfObjects; i++){
            GameObject button = Instantiate(saleButton, buttonPosition.transform);
            // These Finds reach the new copy's children by their template names. Renaming them
            // below lets the next iteration find its own copy instead of this one.
            Text priceText = GameObject.Find("PriceText").GetComponent<Text>();
            Text nameText = GameObject.Find("NameText").GetComponent<Text>();
            Image saleImage = GameObject.Find("SaleImage").GetComponent<Image>();

            if(isAvatar){
                button.name = "AvatarSaleButton" + i;
                priceText.name = "AvatarPriceText" + i;
                nameText.name = "AvatarNameText" + i;
                saleImage.name = "AvatarSaleImage" + i;
                // Assigning transform.parent keeps the world position, which the positioning line
                // at the end of the loop then overrides.
                button.transform.parent = GameObject.Find("AvatarContent").transform;

                // The last space-separated word is cut from the stored name, so "Red Knight
                // Avatar" becomes "Red Knight", and later reads of Avatars see the short form. A
                // name without a space makes Substring throw.
                avatars[(i - 1) * 3] = avatars[(i - 1) * 3].Substring(0, avatars[(i - 1) * 3].LastIndexOf(" "));

                nameText.text = avatars[(i - 1) * 3];
                priceText.text = avatars[(i-1)*3 + 1] + "C";
                saleImage.sprite = avatarSprite[i-1];
            }else{
                button.name = "ItemSaleButton" + i;
                priceText.name = "ItemPriceText" + i;
                nameText.name = "ItemNameText" + i;
                saleImage.name = "ItemSaleImage" + i;
                button.transform.parent = GameObject.Find("ItemContent").transform;

                nameText.text = items[(i - 1) * 3];
                priceText.text = items[(i-1)*3 + 1] + "C";
                saleImage.sprite = itemSprite[i-1];
            }
            // Buttons stack 120 world units apart downward from y = 0: button 1 at 0, button 3 at
            // -240.
            button.transform.position = new Vector2(button.transform.position.x, (-i + 1) * 120);
        }
    }

    public void backToDashboard(){
        SceneManager.LoadScene("Dashboard");
    }

    public static ShopManager getInstance(){
        return instance;
    }
}
