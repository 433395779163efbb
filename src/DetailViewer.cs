/*
 * Shows details for a clicked inventory button, whether item or avatar. On start, each button
 * reads Shop.txt into one flat comma-split list and hooks its click to showDetails. A click first
 * clears the selection and borders on every "Item"/"Avatar" button found by index, then marks this
 * one selected. It then scans InventoryManager's item and avatar lists to find that button and
 * fill the shared detail panel from the catalogue and sprites. The Use button appears only for an
 * item whose quantity text is not "x0".
 */
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using System;
using UnityEngine.UI;

public class DetailViewer : MonoBehaviour
{

    private GameObject selectedBorder;
    private GameObject border;
    private List<String> shopCatalogue;

    //isSelected is a boolean that determines wheter a shop item/inventory item is being selected or not
    private bool isSelected;

    //note: not using singleton pattern on purpose
    private static DetailViewer instance;

    //getter for isSelected
    public bool IsSelected { get => isSelected; }

    // Start is called before the first frame update
    void Start()
    {
        isSelected = false;
        String[] fileShop = File.ReadAllLines(@"C:/loads/features/Shop.txt");

        shopCatalogue = new List<String>();

        //breaks down all of the lines in shop.txt from the save data, and puts it into 1 list (every element is seperated by commas)
        for (int i = 0; i < fileShop.Length; i++)
        {
            // Fields are appended line by line, so with three fields per line, entry k's name sits
            // at index k*3 and its description at k*3+2.
            shopCatalogue.AddRange(fileShop[i].Split(','));
        }

        // Every button overwrites this, so it holds whichever button started last.
        instance = this;

        //attaches showDetails function to attach to a button's onclick behavior
        GetComponent<Button>().onClick.AddListener(showDetails);
    }

    //function that shows the details of an item/avatar, and shows it in the detail panel
    void showDetails()
    {
        Text nameText = GameObject.Find("NameText").GetComponent<Text>();
        Text descText = GameObject.Find("DescriptionText").GetComponent<Text>();
        Image image = GameObject.Find("DetailImage").GetComponent<Image>();
        GameObject useButton = GameObject.Find("UseButton");

        // The Use button is hidden up front and shown again at the end only for an item that has
        // stock left.
        useButton.transform.localScale = new Vector3(0,0,0);

        int i = -1;
        // Scans up to the catalogue count, and skips any index with no button of that name.
        for (int j = 0; j < shopCatalogue.Count; j++)
        {
            if (GameObject.Find("Item" + j) != null)
            {
                GameObject.Find("Item" + j).GetComponent<DetailViewer>().isSelected = false;
                border = GameObject.Find("ItemBorder" + j);
                selectedBorder = GameObject.Find("ItemSelected" + j);

                selectedBorder.transform.localScale = new Vector3(0,0,0);
                border.transform.localScale = new Vector3(1,1,1);
            }

            if (GameObject.Find("Avatar" + j) != null)
            {
                GameObject.Find("Avatar" + j).GetComponent<DetailViewer>().isSelected = false;
                border = GameObject.Find("AvatarBorder" + j);
                selectedBorder = GameObject.Find("AvatarSelected" + j);

                selectedBorder.transform.localScale = new Vector3(0,0,0);
                border.transform.localScale = new Vector3(1,1,1);
            }
        }

        // This is set only after the reset loop, so this button is the one left selected when the
        // lookups below run.
        isSelected = true;

        for (int i2 = 0; i2 < InventoryManager.getInstance().Items.Count; i2++)
        {
            if (GameObject.Find("Item" + i2) != null)
            {
                if (GameObject.Find("Item" + i2).GetComponent<DetailViewer>().isSelected)
                {
                    i = i2;
                    // Items follow avatars in the catalogue, so the index is offset by the avatar
                    // count; for example, with 3 avatars, Item1 reads its name at (1+3)*3 = 12 and
                    // its description at 14.
                    nameText.text = shopCatalogue[(i2 + InventoryManager.getInstance().Avatars.Count) * 3];
                    descText.text = shopCatalogue[(i2 + InventoryManager.getInstance().Avatars.Count) * 3 + 2];
                    border = GameObject.Find("ItemBorder" + i2);
                    selectedBorder = GameObject.Find("ItemSelected" + i2);
                    image.sprite = InventoryManager.getInstance().itemSprite[i2];
                }
            }
        }

        for (int i3 = 0; i3 < InventoryManager.getInstance().Avatars.Count; i3++)
        {
            if (GameObject.Find("Avatar" + i3) != null)
            {
                if (GameObject.Find("Avatar" + i3).GetComponent<DetailViewer>().isSelected)
                {
                    // Avatars come first in the catalogue, so Avatar2 reads its name at index 6
                    // and its description at 8.
                    nameText.text = shopCatalogue[i3 * 3];
                    descText.text = shopCatalogue[i3 * 3 + 2];
                    border = GameObject.Find("AvatarBorder" + i3);
                    selectedBorder = GameObject.Find("AvatarSelected" + i3);
                    image.sprite = InventoryManager.getInstance().avatarSprite[i3];
                }
            }
        }
        
        // border and selectedBorder now hold this button's pair from the lookups above, so its
        // highlight shows and its plain border hides.
        selectedBorder.transform.localScale = new Vector3(1, 1, 1);
        border.transform.localScale = new Vector3(0, 0, 0);

        image.transform.localScale = new Vector3(1,1,1);
        descText.transform.localScale = new Vector3(1,1,1);
        nameText.transform.localScale = new Vector3(1, 1, 1);

        // The quantity lookup uses i from the item loop. For an avatar the name check fails first,
        // so the lookup is skipped.
        if (name.Contains("Item") && GameObject.Find("ItemQuantity" + i).GetComponent<Text>().text != "x0")
        {
            useButton.transform.localScale = new Vector3(1,1,1);
        }
    }

    public static DetailViewer getInstance()
    {
        return instance;
    }
}
