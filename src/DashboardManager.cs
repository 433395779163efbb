/*
 * Drives the dashboard scene. On Start it reads the logged-in NIM from the session file, finds
 * that player's line in the player data file, and fills in the name, level, experience bar, badge
 * and avatar. Player records are comma-separated text lines that are read whole and rewritten
 * whole. The row number found at start is reused to address the same player in the account file
 * and the other per-player files, so those files must keep players in the same line order. Panels
 * are shown and hidden by setting their scale to one or zero.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class DashboardManager : MonoBehaviour
{
    private GameObject playerName;
    private GameObject playerNim;

    private static DashboardManager instance;

    private List<string> playerData;
    private List<string> currentProfile;
    /// <summary>
    /// Row of the logged-in player in the player data file, set in Start by searchNim, or -1 if the
    /// NIM is not found. changePassword, deleteSaveData and saveEdits use this same row number in
    /// other files.
    /// </summary>
    private int index;

    /// <summary>
    /// Item counts are filled by showItems when the edit panel first opens and stay 0 until then.
    /// ButtonSelector and saveEdits loop up to them when looking for Avatar&lt;i&gt; and
    /// Badge&lt;i&gt; buttons.
    /// </summary>
    private int numOfAvatar;

    public int NumOfAvatar { get => numOfAvatar; set => numOfAvatar = value; }
    public int NumOfBadge { get => numOfBadge; set => numOfBadge = value; }

    private int numOfBadge;

    /// <summary>
    /// Set after the first showEditPanel so item buttons are built only once per scene load.
    /// </summary>
    private bool isShown;

    //CUSTOMIZATION
    public GameObject button;
    public Sprite[] avatarSprite;
    public Sprite[] badgeSprite;

    // Start is called before the first frame update
    void Start()
    {
        instance = this;
        playerNim = GameObject.Find("PlayerNim");
        playerName = GameObject.Find("PlayerName");

        //READ FILE SESI LOGIN
        string[] session = File.ReadAllLines(GlobalSettings.LOGIN_SESSION);
        List<string> loggedPlayer = new List<string>();

        // Only the first line of the session file is used, and its first comma field is the NIM.
        loggedPlayer.AddRange(session[0].Split(','));

        playerNim.GetComponent<Text>().text = loggedPlayer[0];

        //MENCARI PEMAIN
        index = searchNim(loggedPlayer[0], GlobalSettings.PLAYER_DATA);

        // readPlayerData must run before setCurrentProfile, which indexes playerData with index.
        readPlayerData();
        setCurrentProfile(loggedPlayer[0]);


        // closePanels hides every panel first, so showPopQuiz can then reopen just the quiz panel.
        closePanels();
        showPopQuiz();
    }

    public void showBasicsTutorial()
    {
        GameObject.Find("BasicsTutorial").transform.localScale = new Vector3(1, 1, 1);
    }

    private void showPopQuiz()
    {
        // The quiz shows only while the session file has exactly one line. Appending that line
        // again makes it two lines, so later loads of the dashboard skip the quiz.
        if (File.ReadAllLines(GlobalSettings.LOGIN_SESSION).Length == 1)
        {
            GameObject.Find("PopQuizPanel").transform.localScale = new Vector3(1, 1, 1);

            string[] session = File.ReadAllLines(GlobalSettings.LOGIN_SESSION);
            using (StreamWriter sw = new StreamWriter(GlobalSettings.LOGIN_SESSION, true))
            {
                sw.WriteLine(session[0]);
            }
        }
    }

    //BACA SEMUA DATA PEMAIN
    private void readPlayerData()
    {
        playerData = new List<string>();

        //READ FILE DATA PEMAIN
        string[] player = File.ReadAllLines(GlobalSettings.PLAYER_DATA);

        for (int i = 0; i < player.Length; i++)
        {
            playerData.Add(player[i]);
        }
    }

    //MENYIAPKAN PROFIL TERKINI PEMAIN
    private void setCurrentProfile(string nim)
    {
        currentProfile = new List<string>();
        List<string> currentExpCoin = new List<string>();

        //READ FILE DATA PEMAIN
        string[] expCoin = File.ReadAllLines(GlobalSettings.PLAYER_EXP_COIN);
        string[] itemStores = File.ReadAllLines(GlobalSettings.SHOP_ITEMS);

        // Fields of the player data line are 0 NIM, 1 name, 2 level, 3 avatar index and 4 badge
        // index, the same order saveEdits writes back.
        currentProfile.AddRange(playerData[index].Split(','));

        // If several exp/coin lines share the NIM, all their fields are appended, and index 1
        // still comes from the first match.
        for (int i = 0; i < expCoin.Length; i++)
        {
            if (expCoin[i].Split(',')[0] == nim)
            {
                currentExpCoin.AddRange(expCoin[i].Split(','));
            }
        }

        //MANAGER LEVEL
        GameObject.Find("Managers").GetComponent<LevelManager>().initiate();

        //PUSH VALUE KE DALEM FIELD
        playerName.GetComponent<Text>().text = currentProfile[1];
        GameObject.Find("PlayerLevel").GetComponent<Text>().text = "Level " + currentProfile[2];
        GameObject.Find("WelcomeText").GetComponent<Text>().text = "Welcome, "  + currentProfile[1] + "!";
        // The stored level is 1-based and the Level list 0-based, so level 3 reads Level[2] as the
        // bar maximum. The bar value is field 1 of the exp/coin line.
        GameObject.Find("ExpBar").GetComponent<HealthBar>().SetMaxHealth(LevelManager.getInstance().Level[int.Parse(currentProfile[2]) - 1]);
        GameObject.Find("ExpBar").GetComponent<HealthBar>().SetHealth(int.Parse(currentExpCoin[1]));
        GameObject.Find("ExpText").GetComponent<Text>().text = currentExpCoin[1] + "/" + LevelManager.getInstance().Level[int.Parse(currentProfile[2]) - 1];

        // The value -1 means no badge; any other value indexes badgeSprite directly.
        if (currentProfile[4] != "-1")
        {
            GameObject.Find("Badge").GetComponent<Image>().sprite = badgeSprite[int.Parse(currentProfile[4])];
        }

        // The avatar sprite is set only when the stored index is below the number of shop lines
        // containing Avatar. For example, with 4 such lines a stored 2 shows avatarSprite[2],
        // while a stored 5 leaves the scene's sprite unchanged.
        int numOfAvatarHere = 0;
        for (int i = 0; i < itemStores.Length; i++)
        {
            if (itemStores[i].Contains("Avatar"))
            {
                numOfAvatarHere++;
            }
        }

        for (int i = 0; i < numOfAvatarHere; i++)
        {
            if (i == int.Parse(currentProfile[3]))
            {
                GameObject.Find("Avatar").GetComponent<Image>().sprite = avatarSprite[i];
            }
        }
    }

    //MENCARI LETAK PEMAIN DALAM FILE .TXT
    private int searchNim(string nim, string filepath)
    {
        List<string> profile;

        //READ FILE DATA PEMAIN
        string[] player = File.ReadAllLines(filepath);
        // Every line is scanned without stopping, so if the NIM appears more than once the last
        // match wins; the result is -1 when none match.
        int index = -1;

        for (int i = 0; i < player.Length; i++)
        {
            profile = new List<string>();

            profile.AddRange(player[i].Split(','));
            if (profile[0] == nim)
            {
                index = i;
            }
        }

        return index;
    }

    public void showEditPanel()
    {
        GameObject.Find("EditPanel").transform.localScale = new Vector3(1, 1, 1);

        // Buttons are instantiated once; later openings only rescale the panel.
        if (!isShown)
        {
            showItems(badgeSprite, GlobalSettings.PLAYER_BADGE, GlobalSettings.BADGE_FILE, "Badge");
            showItems(avatarSprite, GlobalSettings.PLAYER_INVENTORY, GlobalSettings.SHOP_ITEMS, "Avatar");

            isShown = true;
        }


    }

    /// <summary>
    /// Builds one button per owned item under &lt;objectName&gt;Content, three per row, starting at
    /// &lt;objectName&gt;Position. playerFilePath holds per-player ownership lines, and appFilePath
    /// is the catalogue used to count items.
    /// </summary>
    private void showItems(Sprite[] images, string playerFilePath, string appFilePath, string objectName)
    {
        int countText = 0;
        int row = 1;
        int column = 0;

        string[] prepaidData = File.ReadAllLines(playerFilePath);
        string[] itemStores = File.ReadAllLines(appFilePath);

        List<string> whoBought = new List<string>();
        List<string> currentItem = new List<string>();

        Transform position = GameObject.Find(objectName + "Position").GetComponent<Transform>();

        //MENENTUKAN JUMLAH ITEM
        if (objectName == "Avatar")
        {
            for (int i = 0; i < itemStores.Length; i++)
            {
                if (itemStores[i].Contains("Avatar"))
                {
                    countText++;
                    numOfAvatar = countText;
                }
            }
        }
        else
        {
            countText = itemStores.Length;
            numOfBadge = countText;
        }


        // whoBought collects the fields of this player's line, with field 0 the NIM and the
        // following fields one value per item.
        for (int i = 0; i < prepaidData.Length; i++)
        {
            if (prepaidData[i].Split(',')[0] == playerNim.GetComponent<Text>().text)
            {
                whoBought.AddRange(prepaidData[i].Split(','));
            }
        }

        //KOLEKSI DATA ITEM YG SUDAH DIBELI
        for (int i = 1; i <= countText; i++)
        {
            currentItem.AddRange(whoBought[i].Split(','));
        }
        if (currentItem.Count != 0)
        {
            for (int j = 0; j < currentItem.Count; j++)
            {
                if (currentItem[j] != "0")
                {
                    // Each button is named objectName plus its item index, for example Avatar2.
                    // ButtonSelector and saveEdits find it again by that name, and the index also
                    // picks its sprite.
                    GameObject objectImage = Instantiate(button);

                    objectImage.transform.parent = GameObject.Find(objectName + "Content").transform;

                    //copypaste gambar repeatable
                    objectImage.name = objectName + j;
                    objectImage.GetComponent<Image>().sprite = images[j];

                    // Every third button starts a new row: the anchor moves down by column/3*125,
                    // row is counted and column resets. The first button moves it by 0; the fourth
                    // arrives with column 3 and moves it 125 down. The anchor object itself stays
                    // moved after this call.
                    if (column % 3 == 0)
                    {
                        position.transform.position = new Vector2(position.position.x, position.position.y - column / 3 * 125);
                        if (column / 3 > 0)
                        {
                            row++;
                        }
                        column = 0;
                    }

                    // Buttons in a row sit 125 units apart horizontally from the anchor.
                    objectImage.transform.position = new Vector2(position.position.x + column * 125, position.position.y);
                    objectImage.transform.localScale = new Vector3(0.66f, 0.66f, 0.66f);



                    column++;
                }
            }
        }

        //KALO ADA BARIS LEBIH DARI 2
        if (row > 2)
        {
            // Beyond two rows, the scroll content height is 150 plus 100 per extra row. For
            // example, 7 items give row 3 and a height of 250.
            RectTransform contentBox = GameObject.Find(objectName + "Content").GetComponent<RectTransform>();
            contentBox.sizeDelta = new Vector2(contentBox.sizeDelta.x, 150 + (row - 2) * 100);
        }
    }

    public void showAccountPanel()
    {
        GameObject.Find("AccountPanel").transform.localScale = new Vector3(1, 1, 1);
    }

    /// <summary>
    /// Zero scale hides panels while leaving them active, so GameObject.Find can still locate them
    /// when they are shown again.
    /// </summary>
    public void closePanels()
    {
        GameObject.Find("AccountPanel").transform.localScale = new Vector3(0, 0, 0);
        GameObject.Find("EditPanel").transform.localScale = new Vector3(0, 0, 0);
        GameObject.Find("PopQuizPanel").transform.localScale = new Vector3(0, 0, 0);
        GameObject.Find("BasicsTutorial").transform.localScale = new Vector3(0, 0, 0);
    }

    public void changePassword()
    {
        // The account file line at index is read as NIM and stored password hash, and field 1 is
        // checked by SaveManager.checkPassword.
        List<string> profile = new List<string>();

        //READ FILE DATA AKUN
        string[] account = File.ReadAllLines(GlobalSettings.SAVE_FILE);

        profile.AddRange(account[index].Split(','));

        // Only the new password field is tested for blank; an empty old password falls through to
        // the hash check.
        GameObject oldPasswordField = GameObject.Find("OldPasswordField");
        GameObject passwordField = GameObject.Find("NewPasswordField");
        GameObject retypeField = GameObject.Find("RepeatField");

        //KONDISI KETIKA KOSONG

        if (passwordField.GetComponent<InputField>().text == "")
        {
            GameObject.Find("TitleText").GetComponent<Text>().text = "CAUTION!";
            PopUpManager.getInstance().showPopUp("Please don't leave any field blank!", false);
        }
        else if (!SaveManager.checkPassword(oldPasswordField.GetComponent<InputField>().text, profile[1]))
        {
            GameObject.Find("TitleText").GetComponent<Text>().text = "CAUTION!";
            PopUpManager.getInstance().showPopUp("Old password incorrect!", false);
        }
        else
        {
            // A new password needs at least 8 characters and an exact retype match. The whole
            // account file is then rewritten with this line replaced by the NIM and the new hash.
            if (passwordField.GetComponent<InputField>().text.Length >= 8 && passwordField.GetComponent<InputField>().text == retypeField.GetComponent<InputField>().text)
            {
                account[index] = playerNim.GetComponent<Text>().text + "," + SaveManager.hashPassword(passwordField.GetComponent<InputField>().text);

                using (StreamWriter sw = new StreamWriter(GlobalSettings.SAVE_FILE, false))
                {
                    for (int i = 0; i < account.Length; i++)
                    {
                        sw.WriteLine(account[i]);
                    }
                }
                closePanels();
                GameObject.Find("TitleText").GetComponent<Text>().text = "SUCCESS!";
                PopUpManager.getInstance().showPopUp("Your new password is saved!", false);
                
            }
            else
            {
                GameObject.Find("TitleText").GetComponent<Text>().text = "CAUTION!";
                PopUpManager.getInstance().showPopUp("The new password is too weak (min. 8 characters)!\nOr, the retyped password doesn't match!", false);
            }
        }
    }

    public void confirmDeletion()
    {
        GameObject.Find("TitleText").GetComponent<Text>().text = "CAUTION!";
        // Swapping which Yes button is visible lets the shared confirmation popup trigger deletion
        // here and exit in confirmLogOut.
        GameObject.Find("YesButtonDelete").transform.localScale = new Vector3(1, 1, 1);
        GameObject.Find("YesButtonExit").transform.localScale = new Vector3(0, 0, 0);
        PopUpManager.getInstance().showPopUp("You cannot recover any of your deleted progress once it's done.\nAre you sure you want to delete your save data?", true);
    }

    public void confirmLogOut()
    {
        GameObject.Find("TitleText").GetComponent<Text>().text = "CAUTION!";
        GameObject.Find("YesButtonExit").transform.localScale = new Vector3(1, 1, 1);
        GameObject.Find("YesButtonDelete").transform.localScale = new Vector3(0, 0, 0);
        GameObject.Find("CoinText").transform.localScale = new Vector3(0, 0, 0);
        GameObject.Find("CoinImage").transform.localScale = new Vector3(0, 0, 0);
        PopUpManager.getInstance().showPopUp("Equipped unused items won't be refunded once you exit\nAre you sure you want to go back to the start menu?", true);
    }

    //DELETE SAVE DATA PEMAIN
    public void deleteSaveData()
    {
        string[] files = new string[] { GlobalSettings.SAVE_FILE,
                                   GlobalSettings.PLAYER_DATA,
                                   GlobalSettings.PLAYER_INVENTORY,
                                   GlobalSettings.PLAYER_EXP_COIN,
                                   GlobalSettings.PLAYER_BADGE,
                                   GlobalSettings.PLAYER_PROGRESS};

        List<string> profile = new List<string>();

        // The password is checked against the account line at index before anything is removed.
        string[] accounts = File.ReadAllLines(files[0]);

        profile.AddRange(accounts[index].Split(','));

        if (SaveManager.checkPassword(GameObject.Find("PasswordField").GetComponent<InputField>().text, profile[1]))
        {
            // Each of the six files is read whole and rewritten without line index. This removes
            // the player everywhere only if their row sits at the same position in every file.
            for (int j = 0; j < files.Length; j++)
            {
                string[] account = File.ReadAllLines(files[j]);

                using (StreamWriter sw = new StreamWriter(files[j], false))
                {
                    for (int i = 0; i < account.Length; i++)
                    {
                        if (i != index)
                        {
                            sw.WriteLine(account[i]);
                        }
                    }
                }
            }
            loadMainMenu();
        }
        else
        {
            GameObject.Find("TitleText").GetComponent<Text>().text = "CAUTION!";
            PopUpManager.getInstance().showPopUp("Password incorrect!", false);
        }

    }

    public void saveEdits()
    {
        // The player data file is read fresh, and only line index is replaced; other players'
        // lines are written back as read.
        string[] account = File.ReadAllLines(GlobalSettings.PLAYER_DATA);

        GameObject nameField = GameObject.Find("NameField");

        if (nameField.GetComponent<InputField>().text != "")
        {
            // Names are split on commas when the file is read, so a comma is rejected, as is a
            // name containing the NIM. The early return also leaves avatar and badge choices
            // unsaved.
            if (nameField.GetComponent<InputField>().text.Contains(",") || nameField.GetComponent<InputField>().text.Contains(playerNim.GetComponent<Text>().text))
            {
                PopUpManager.getInstance().showPopUp("Your name should not contain your NIM nor a comma (,)!", false);
                return;
            }
            else
            {
                playerName.GetComponent<Text>().text = nameField.GetComponent<InputField>().text;
                GameObject.Find("WelcomeText").GetComponent<Text>().text = "Welcome, " + playerName.GetComponent<Text>().text + "!";

                currentProfile[1] = playerName.GetComponent<Text>().text;

                account[index] = currentProfile[0] + "," + currentProfile[1] + "," + currentProfile[2] + "," + currentProfile[3] + "," + currentProfile[4];
            }
        }

        // Each loop stores the index of the selected button, and if several are selected the
        // highest index wins. If nothing is selected, or the edit panel was never opened and the
        // counts are 0, the fields keep their old values.
        for (int i = 0; i < numOfAvatar; i++)
        {
            if (GameObject.Find("Avatar" + i) != null && GameObject.Find("Avatar" + i).GetComponent<ButtonSelector>().IsSelected)
            {
                currentProfile[3] = i.ToString();
                account[index] = currentProfile[0] + "," + currentProfile[1] + "," + currentProfile[2] + "," + currentProfile[3] + "," + currentProfile[4];

                GameObject.Find("Avatar").GetComponent<Image>().sprite = avatarSprite[i];
            }
        }

        for (int i = 0; i < numOfBadge; i++)
        {
            if (GameObject.Find("Badge" + i) != null && GameObject.Find("Badge" + i).GetComponent<ButtonSelector>().IsSelected)
            {
                currentProfile[4] = i.ToString();
                account[index] = currentProfile[0] + "," + currentProfile[1] + "," + currentProfile[2] + "," + currentProfile[3] + "," + currentProfile[4];

                GameObject.Find("Badge").GetComponent<Image>().sprite = badgeSprite[i];
            }
        }

        // The file is rewritten in full even when nothing changed.
        using (StreamWriter sw = new StreamWriter(GlobalSettings.PLAYER_DATA, false))
        {
            for (int i = 0; i < account.Length; i++)
            {
                sw.WriteLine(account[i]);
            }
        }

        closePanels();

    }

    public void loadLessons()
    {
        // Scene names come from GlobalSettings and must be in the build settings for
        // SceneManager.LoadScene to find them.
        SceneManager.LoadScene(GlobalSettings.LESSONS_SCENE);
    }

    public void loadProgress()
    {
        SceneManager.LoadScene(GlobalSettings.PROGRESS_SCENE);
    }

    public void loadToefl()
    {
        SceneManager.LoadScene(GlobalSettings.TOEFL_SCENE);
    }

    public void loadShop()
    {
        SceneManager.LoadScene(GlobalSettings.SHOP_SCENE);
    }

    public void loadInventory()
    {
        SceneManager.LoadScene(GlobalSettings.INVENTORY_SCENE);
    }

    public void loadMainMenu()
    {
        SceneManager.LoadScene(GlobalSettings.MAIN_MENU_SCENE);
    }

    public static DashboardManager getInstance()
    {
        // Returns the instance set in Start, which is null before any DashboardManager has
        // started.
        return instance;
    }
}
