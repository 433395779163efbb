/*
 * Runs the shop's buy flow, with one copy on each sale button and on other shop objects. Start
 * finds the logged-in player's id in the session file and that player's comma-separated coin
 * record, whose index 2 is the balance. It shows the balance and hides the amount, confirmation
 * and mood panels. Clicking a sale button marks only that button selected and writes its price
 * into the tempPrice Text, which changePrice and purchaseItem read back. purchaseItem updates
 * ShopManager's inventory, deducts coins, adds the price to the progress record, rewrites three
 * save files and grants badges through RewardManager.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using System.IO;

public class PurchaseManager : MonoBehaviour
{
    Text shopDialogue;
    Text amountText;
    private static PurchaseManager instance;
    public bool isSelected;
    private List<string> playerExpCoin;

    void Start(){
        isSelected = false;

        // Only the first copy to start becomes the static instance, but every copy loads its own
        // playerExpCoin.
        if (instance == null)
            instance = this;

        shopDialogue = GameObject.Find("ShopDialogue").GetComponent<Text>();
        amountText = GameObject.Find("AmountText").GetComponent<Text>();

        string[] sessionArr = System.IO.File.ReadAllLines("7361766573/4c6f67696e53657373696f6e.txt");
        string[] playerArr = System.IO.File.ReadAllLines("7361766573/506c61796572457870436f696e.txt");

        List<string> loginSessionArr = new List<string>();
        playerExpCoin = new List<string>();

        // Only the first session line counts, and its first field is the player id matched below.
        loginSessionArr.AddRange(sessionArr[0].Split(','));

        for(int i = 0; i < playerArr.Length; i++){
            if(playerArr[i].Split(',')[0] == loginSessionArr[0]){
                // A row whose first field equals the id has all its fields appended. If the id
                // appeared on several rows, index 2 would still come from the first one.
                playerExpCoin.AddRange(playerArr[i].Split(','));
            }
        }
        
        shopDialogue.text = "Welcome! Come and take a look at my wares. I guarantee the prices are fair!";
        // If no row matched the id, the list is empty and this index throws.
        GameObject.Find("PlayerMoney").GetComponent<Text>().text = playerExpCoin[2] + " C";
        GameObject.Find("AmountPanel").transform.localScale = new Vector3(0, 0, 0);
        GameObject.Find("happy").transform.localScale = new Vector3(0, 0, 0);
        GameObject.Find("angry").transform.localScale = new Vector3(0, 0, 0);
        GameObject.Find("ConfirmationPanel").transform.localScale = new Vector3(0, 0, 0);

        // Start runs on every copy, but only copies on sale buttons get the click listener.
        if(name.Contains("SaleButton"))
            GetComponent<Button>().onClick.AddListener(showDialogue);
    }

    void showDialogue(){
        // tempPrice is cleared first so a price from an earlier selection is not charged.
        GameObject.Find("tempPrice").GetComponent<Text>().text = "0";
        GameObject.Find("happy").transform.localScale = new Vector3(0, 0, 0);
        GameObject.Find("angry").transform.localScale = new Vector3(0, 0, 0);
        if(name.Contains("Avatar")){
            // Every avatar button is deselected and only the clicked one reselected, so at most
            // one is selected. Buttons AvatarSaleButton1..N must exist and be active for Find to
            // reach them.
            for(int i = 1; i <= ShopManager.getInstance().NumOfAvatars; i++){
                GameObject.Find("AvatarSaleButton" + i).GetComponent<PurchaseManager>().isSelected = false;
                if(name == "AvatarSaleButton" + i){
                    // Catalog entries are three consecutive fields: name, price, then the line
                    // shown in the dialogue. For avatar 2, the price is Avatars[4] and the line is
                    // Avatars[5].
                    GameObject.Find("tempPrice").GetComponent<Text>().text = ShopManager.getInstance().Avatars[(i-1)*3 + 1];
                    isSelected = true;
                    shopDialogue.text = ShopManager.getInstance().Avatars[(i-1)*3 + 2] + ".\nDo ya' wanna buy it for " + GameObject.Find("tempPrice").GetComponent<Text>().text + "C, mate?";
                }
            }
        }else{
            // Items can be bought in quantity, so the amount panel opens with the count reset to
            // one.
            GameObject.Find("AmountPanel").transform.localScale = new Vector3(1, 1, 1);
            amountText.text = "1";

            for(int i = 1; i <= ShopManager.getInstance().NumOfItems; i++){
                GameObject.Find("ItemSaleButton" + i).GetComponent<PurchaseManager>().isSelected = false;
                if(name == "ItemSaleButton" + i){
                    GameObject.Find("tempPrice").GetComponent<Text>().text = ShopManager.getInstance().Items[3*(i-1) + 1];
                    isSelected = true;
                    shopDialogue.text = ShopManager.getInstance().Items[(i-1)*3 + 2] + ".\nDo ya' wanna buy it for " + GameObject.Find("tempPrice").GetComponent<Text>().text + "C, mate?";
                }
            }
        }

        GameObject.Find("ConfirmationPanel").transform.localScale = new Vector3(1, 1, 1);
    }

    public void increase(){
        // The amount lives only as the panel's text and is parsed on each press. It stays within 1
        // to 99.
        int amount = int.Parse(amountText.text);

        if(amount < 99){
            amount += 1;
        }else{
            return;
        }

        GameObject.Find("happy").transform.localScale = new Vector3(0, 0, 0);
        GameObject.Find("angry").transform.localScale = new Vector3(0, 0, 0);
        amountText.text = amount.ToString();
    }

    public void decrease(){
        int amount = int.Parse(amountText.text);

        if(amount > 1){
            amount -= 1;
        }else{
            return;
        }

        amountText.text = amount.ToString();
        GameObject.Find("happy").transform.localScale = new Vector3(0, 0, 0);
        GameObject.Find("angry").transform.localScale = new Vector3(0, 0, 0);
    }

    public void changePrice(){
        for(int i = 1; i <= ShopManager.getInstance().NumOfItems; i++){
            if(GameObject.Find("ItemSaleButton" + i).GetComponent<PurchaseManager>().isSelected){
                // Both branches charge unit price times amount. With a unit price of 15 and an
                // amount of 4, tempPrice becomes 60. The branches differ only in the wording of
                // the dialogue line.
                if(int.Parse(amountText.text) > 1){
                    int newPrice = int.Parse(ShopManager.getInstance().Items[3*(i-1) + 1]) * int.Parse(amountText.text);
                    shopDialogue.text = ShopManager.getInstance().Items[(i-1)*3 + 2] + ".\nDo ya' wanna buy 'em for " + newPrice + "C, mate?";
                    GameObject.Find("tempPrice").GetComponent<Text>().text = newPrice.ToString();
                }else{
                    int newPrice = int.Parse(ShopManager.getInstance().Items[3*(i-1) + 1]);
                    shopDialogue.text = ShopManager.getInstance().Items[(i-1)*3 + 2] + ".\nDo ya' wanna buy it for " + newPrice + "C, mate?";
                    GameObject.Find("tempPrice").GetComponent<Text>().text = newPrice.ToString();
                }
            }
        }
    }

    public void purchaseItem(){
        // The price is checked against this copy's balance, which is loaded at Start and lowered
        // after each purchase it makes.
        if(int.Parse(GameObject.Find("tempPrice").GetComponent<Text>().text) <= int.Parse(playerExpCoin[2])){
            string[] playerArr = System.IO.File.ReadAllLines("7361766573/506c61796572457870436f696e.txt");
            string[] playerInvArr = System.IO.File.ReadAllLines("7361766573/506c61796572496e76656e746f7279.txt");
            // boughtSlot records the inventory index changed by this purchase and stays -1 if
            // nothing was selected.
            int boughtSlot = -1;

            // GameObject.Find sees only active objects, so finding AvatarSaleButton1 means the
            // avatar tab is the open one.
            if(GameObject.Find("AvatarSaleButton1") != null){
                for(int i = 1; i <= ShopManager.getInstance().NumOfAvatars; i++){
                    if(GameObject.Find("AvatarSaleButton" + i).GetComponent<PurchaseManager>().isSelected){
                        // Inventory index 0 is the player id, and avatars fill indices 1 to
                        // NumOfAvatars, marked "1" once owned.
                        ShopManager.getInstance().PlayerInventory[i] = "1";
                        boughtSlot = i;
                    }
                }
            }else{
                for(int i = 1; i <= ShopManager.getInstance().NumOfItems; i++){
                    if(GameObject.Find("ItemSaleButton" + i).GetComponent<PurchaseManager>().isSelected){
                        var amount = int.Parse(amountText.text);
                        // Items follow the avatars: with 3 avatars, item 2 sits at inventory index
                        // 5.
                        var owned = int.Parse(ShopManager.getInstance().PlayerInventory[i + ShopManager.getInstance().NumOfAvatars]);

                        // One item is capped at 99. Owning 97 and buying 3 is refused before any
                        // coins move, and the panels stay open because of the early return.
                        if(owned + amount > 99){
                            shopDialogue.text = "Sorry ta' say, but ya' can't own more than 99 pieces of the same item...";
                            GameObject.Find("Managers").GetComponent<SoundManager>().playNegativeSound();
                            GameObject.Find("angry").transform.localScale = new Vector3(1, 1, 1);
                            return;
                        }

                        ShopManager.getInstance().PlayerInventory[i + ShopManager.getInstance().NumOfAvatars] = (owned + amount).ToString();
                        boughtSlot = i + ShopManager.getInstance().NumOfAvatars;

                        for(int j = 0; j < ShopManager.getInstance().PlayerInventory.Count; j++){
                            if(j == boughtSlot){
                                ShopManager.getInstance().PlayerInventory[j] = (owned + amount).ToString();
                            }
                        }
                    }
                }
            }

            // The new balance is kept in memory first, and the coin file below is rebuilt from it.
            playerExpCoin[2] = (int.Parse(playerExpCoin[2]) - int.Parse(GameObject.Find("tempPrice").GetComponent<Text>().text)).ToString();
            GameObject.Find("PlayerMoney").GetComponent<Text>().text = playerExpCoin[2] + " C";

            // The progress row starts with the player id, and its field 1 totals coins spent in
            // the shop.
            string[] playerAchArr = System.IO.File.ReadAllLines("7361766573/506c6179657250726f6772657373.txt");
            List<string> playerAch = new List<string>();
            for(int i = 0; i < playerAchArr.Length; i++){
                if(playerAchArr[i].Split(',')[0] == playerExpCoin[0]){
                    playerAch.AddRange(playerAchArr[i].Split(','));
                }
            }

            // A total of 200 plus a 60-coin purchase becomes 260. If no progress row matched,
            // playerAch is empty and this throws.
            playerAch[1] = (int.Parse(playerAch[1]) + int.Parse(GameObject.Find("tempPrice").GetComponent<Text>().text)).ToString();

            // The inventory row at the same index as the player's coin row is replaced, so both
            // files must list players in the same order.
            for(int i = 0; i < playerArr.Length; i++){
                if(playerArr[i].Split(',')[0] == playerExpCoin[0]){
                    // The row is rebuilt as the comma-joined inventory list, with the id first.
                    playerInvArr[i] = "";
                    playerArr[i] = playerExpCoin[0] + "," + playerExpCoin[1] +  "," + playerExpCoin[2];
                    for(int j = 0; j < ShopManager.getInstance().PlayerInventory.Count; j++){
                        playerInvArr[i] += ShopManager.getInstance().PlayerInventory[j];

                        if(j != ShopManager.getInstance().PlayerInventory.Count - 1){
                            playerInvArr[i] += ",";
                        }
                    }

                    // Both badges are checked against the freshly rebuilt inventory row.
                    RewardManager.getInstance().giveAvatarBadge(playerInvArr[i]);
                    RewardManager.getInstance().giveShopaholicBadge(playerInvArr[i]);
                }
            }

            // The false argument truncates the file, so every line is written back and only the
            // player's row differs.
            using(System.IO.StreamWriter file = new System.IO.StreamWriter("7361766573/506c61796572457870436f696e.txt", false)){
                for(int i = 0; i < playerArr.Length; i++){
                    file.WriteLine(playerArr[i]);
                }
            }

            using(System.IO.StreamWriter file = new System.IO.StreamWriter("7361766573/506c61796572496e76656e746f7279.txt", false)){
                for(int i = 0; i < playerInvArr.Length; i++){
                    file.WriteLine(playerInvArr[i]);
                }
            }

            // Only the row whose id matches is rebuilt from playerAch. Every other progress line
            // is written back unchanged.
            using(System.IO.StreamWriter file = new System.IO.StreamWriter("7361766573/506c6179657250726f6772657373.txt", false)){
                for(int i = 0; i < playerAchArr.Length; i++){
                    if(playerAchArr[i].Split(',')[0] == playerAch[0]){
                        playerAchArr[i] = "";
                        for(int j = 0; j < playerAch.Count; j++){
                            playerAchArr[i] += playerAch[j];
                            if(j < playerAch.Count - 1){
                                playerAchArr[i] += ",";
                            }
                        }
                    }

                    file.WriteLine(playerAchArr[i]);
                }
            }
            // The rich badge is checked after the files are saved, using the updated spending
            // total.
            RewardManager.getInstance().giveRichBadge(int.Parse(playerAch[1]));

            shopDialogue.text = "Another day another fortune~ Thanks for your purchase, pal!\nAnything else ya' need?";
            GameObject.Find("Managers").GetComponent<SoundManager>().playObtainSound();
            GameObject.Find("happy").transform.localScale = new Vector3(1, 1, 1);
        }else{
            shopDialogue.text = "Tsk... Looks like you're a lil' short on coins. What a shame, but we have a strict \"No money no service\" policy.\nCome back after ya' earn some more from battles, yeah?";
            GameObject.Find("Managers").GetComponent<SoundManager>().playNegativeSound();
            GameObject.Find("angry").transform.localScale = new Vector3(1, 1, 1);
        }

        // The panels close after both a purchase and a coin shortage. Only the 99-piece refusal
        // returns before reaching here.
        GameObject.Find("ConfirmationPanel").transform.localScale = new Vector3(0, 0, 0);
        GameObject.Find("AmountPanel").transform.localScale = new Vector3(0, 0, 0);
    }

    /// <summary>
    /// Closes the panels but leaves isSelected and tempPrice as they were, until the next
    /// sale-button click resets them.
    /// </summary>
    public void cancelPurchase(){
        GameObject.Find("ConfirmationPanel").transform.localScale = new Vector3(0, 0, 0);
        GameObject.Find("AmountPanel").transform.localScale = new Vector3(0, 0, 0);
        shopDialogue.text = "Tsk, fine. Changed your mind, huh? \nAnything else ya' need?";
        GameObject.Find("Managers").GetComponent<SoundManager>().playNegativeSound();
        GameObject.Find("angry").transform.localScale = new Vector3(1, 1, 1);
    }

    public static PurchaseManager getInstance(){
        return instance;
    }
}
