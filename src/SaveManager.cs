using System.Collections.Generic;
using UnityEngine;
using System.IO;
using System;
using System.Security.Cryptography;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SaveManager : MonoBehaviour
{
    //Date: 23-06-2020
    //Function: Create new save, delete existing save

    private String nim;
    private String name;
    private String password;
    private String repeat;

    private GameObject nimText;
    private GameObject nameText;
    private GameObject passwordText;
    private GameObject repeatText;

    //note: not using singleton pattern on purpose
    private static SaveManager instance;

    // Start is called before the first frame update

    void Start()
    {
        //saving the nameField & repeatField, so it can clear the inputfield's textbox
        if (instance == null)
        {
            instance = this;
            nameText = GameObject.Find("NameField");
            repeatText = GameObject.Find("RepeatField");
        }
    }

    //set login session
    public void setLoginSession(String nim)
    {
        using (StreamWriter sw = new StreamWriter(@"7361766573/4c6f67696e53657373696f6e.txt", false))
        {
            sw.WriteLine(nim + ",0,0");
        }
    }

    //save data
    public void createSave()
    {
        //taking player's new save data
        nimText = GameObject.Find("NimField");
        nim = nimText.GetComponent<InputField>().text;
        name = nameText.GetComponent<InputField>().text;
        passwordText = GameObject.Find("PasswordField");
        password = passwordText.GetComponent<InputField>().text;
        repeat = repeatText.GetComponent<InputField>().text;


        //check if there's any comma in field
        //it's not allowed, because using comma as a seperator!!!
        if (name.Contains(",") || password.Contains(",") || nim.Contains(","))
        {
            PopUpManager.getInstance().showPopUp("A field should not contain commas ','!", false);
        }

        //check if name & password contains nim, to avoid bug creeping in the system
        if (name.Contains(nim) || password.Contains(nim))
        {
            PopUpManager.getInstance().showPopUp("Your name and password should not contain your NIM!", false);
        }

        //check if password is the same on both panel
        if (password != repeat)
        {
            PopUpManager.getInstance().showPopUp("Password does not match", false);
        }

        //check if NIM is valid or not
        int test;
        if (nim.Length != 9 || !int.TryParse(nim,out test))
        {
            PopUpManager.getInstance().showPopUp("NIM is invalid!\nA NIM is your student ID number (9 characters long, numeric)", false);
        }

        //check if password is strong enough
        if (password.Length < 8)
        {
            PopUpManager.getInstance().showPopUp("Your password is too weak!\nA password's minimum length is 8 characters long", false);
        }

        //minimum requirement: all textfield can't be empty, password == repeat, and nim not registered yet
        if (nim.Length == 0 || name.Length == 0 || password.Length == 0)
        {
            PopUpManager.getInstance().showPopUp("Please don't leave any textfield empty!", false);
        }

        //check if nim is already registered
        if (searchNim(nim, @"7361766573/5361766544617461.txt") != -1)
        {
            PopUpManager.getInstance().showPopUp("NIM already exists!", false);
        }

        //if condition is fullfilled, go to pick character panel
        if (nim.Length == 9 && int.TryParse(nim, out test) && password.Length >= 8 && password == repeat && name.Length > 0 
            && searchNim(nim, @"7361766573/5361766544617461.txt") == -1 
            && !name.Contains(nim) && !password.Contains(nim) 
            && !name.Contains(",") && !password.Contains(",") && !nim.Contains(","))
        {
            MainMenuManager.getInstance().showCharacterPanel();
        }
    }

    //write new data into save file
    public void addPlayerData()
    {
        //taking field's data just to make sure the values isn't lost lmao
        nimText = GameObject.Find("NimField");
        nim = nimText.GetComponent<InputField>().text;
        name = nameText.GetComponent<InputField>().text;
        passwordText = GameObject.Find("PasswordField");
        password = passwordText.GetComponent<InputField>().text;

        String character = "";

        //determining player's avatar, items will be decided later (by default, everyone gets the same items)
        if (GameObject.Find("KnightButton").GetComponent<ButtonSelector>().IsSelected)
        {
            character = GameObject.Find("KnightButton").GetComponentInChildren<Text>().text;
        }

        else if (GameObject.Find("WizzardButton").GetComponent<ButtonSelector>().IsSelected)
        {
            character = GameObject.Find("WizzardButton").GetComponentInChildren<Text>().text;
        }

        else if (GameObject.Find("NinjaButton").GetComponent<ButtonSelector>().IsSelected)
        {
            character = GameObject.Find("NinjaButton").GetComponentInChildren<Text>().text;
        }

        else if (GameObject.Find("PirateButton").GetComponent<ButtonSelector>().IsSelected)
        {
            character = GameObject.Find("PirateButton").GetComponentInChildren<Text>().text;
        }

        else if (GameObject.Find("HolyMageButton").GetComponent<ButtonSelector>().IsSelected)
        {
            character = GameObject.Find("HolyMageButton").GetComponentInChildren<Text>().text;
        }

        else if (GameObject.Find("FairyButton").GetComponent<ButtonSelector>().IsSelected)
        {
            character = GameObject.Find("FairyButton").GetComponentInChildren<Text>().text;
        }

        if (character != "")
        {
            String[] badgeNumber = File.ReadAllLines(@"C:/loads/features/Badges.txt");
            String[] shopNumber = File.ReadAllLines(@"C:/loads/features/Shop.txt");
            String initInventory = "";
            String initBadges;

            //initiating player's inventory
            for (int i = 0; i < shopNumber.Length; i++)
            {
                //the selected character's slot is set to 1, every other slot is set to 0
                //the shop.txt file has one line per avatar/item, so every line gets one slot
                if (character == i.ToString())
                {
                    initInventory += "1";
                }

                else
                {
                    initInventory += "0";
                }

                //seperate every slot with a comma
                if (i != shopNumber.Length - 1)
                {
                    initInventory += ",";
                }
            }

            //initiating badges: 
            //all badges are set to 0 in the start-up

            initBadges = "";
            for (int i = 0; i < badgeNumber.Length; i++)
            {
                initBadges += "0";
                if (i != badgeNumber.Length - 1)
                {
                    initBadges += ",";
                }
            }

            //write everything in the save file (player's data, player's level, player's badges, player's exp/coins, player's item, save, save code)
            writeFile(@"7361766573/506c6179657244617461.txt", (name + ",1," + character + ",-1"));
            writeFile(@"7361766573/506c617965724261646765.txt", initBadges);
            writeFile(@"7361766573/506c61796572457870436f696e.txt", "0,0");
            writeFile(@"7361766573/506c61796572496e76656e746f7279.txt", initInventory);
            writeFile(@"7361766573/5361766544617461.txt", hashPassword(password));
            writeFile(@"7361766573/506c6179657250726f6772657373.txt", "0,0");

            //set login session
            setLoginSession(nim);

            //went to dahsboard
            SceneManager.LoadScene("Dashboard");
        }

        else
        {
            PopUpManager.getInstance().showPopUp("Please select a character first!", false);
        }
    }

    //just writefile function, to write file inside the game XD
    private void writeFile(String path, String data)
    {
        using (StreamWriter sw = new StreamWriter(path, true))
        {
            sw.WriteLine(nim+ ","+ data);
        }
    }

    //the save file keeps a salted hash of the password, never the password itself: pbkdf2$<salt>$<hash> (no commas)
    public static String hashPassword(String password)
    {
        byte[] salt = RandomNumberGenerator.GetBytes(16);
        return "pbkdf2$" + Convert.ToBase64String(salt) + "$" + Convert.ToBase64String(Rfc2898DeriveBytes.Pbkdf2(password, salt, 100000, HashAlgorithmName.SHA256, 32));
    }

    //checks a typed password against the saved one; a save made before passwords were hashed still holds it plainly
    public static bool checkPassword(String password, String saved)
    {
        String[] parts = saved.Split('$');
        if (parts.Length != 3 || parts[0] != "pbkdf2")
        {
            return password == saved;
        }
        byte[] hash = Rfc2898DeriveBytes.Pbkdf2(password, Convert.FromBase64String(parts[1]), 100000, HashAlgorithmName.SHA256, 32);
        return CryptographicOperations.FixedTimeEquals(hash, Convert.FromBase64String(parts[2]));
    }

    //search nim
    //input: nim string & filepath
    //process: searches everything in filepath, & breaks everything into line, then compare it with the nim
    //output: -1 if there's no similarity, & index if there's any similarity
    public int searchNim(String nim, String filepath)
    {
        //storing all nim from save file
        List<String> nimList = new List<String>();

        //reading file
        String[] fileNim = File.ReadAllLines(filepath);

        //fill nimlist with nim from the file
        for (int i = 0; i < fileNim.Length; i++)
        {
            nimList.AddRange(fileNim[i].Split(','));
        }

        //compare, & retrun index (every line is <nim>,<password hash>, so only every other field is a nim)
        for (int i = 0; i < nimList.Count; i += 2)
        {
            if (nim == nimList[i])
            {
                return i;
            }
        }

        return -1;
    }

    //load save file panel
    public void loadSave()
    {
        List<String> nimList = new List<String>();
        nimText = GameObject.Find("NimField2");
        passwordText = GameObject.Find("PasswordField2");

        nim = nimText.GetComponent<InputField>().text;
        password = passwordText.GetComponent<InputField>().text;

        int testedNim;

        //check nim & password combination

        if (searchNim(nim, @"7361766573/5361766544617461.txt") != -1 && int.TryParse(nim, out testedNim))
        {
            //reading file
            String[] filePassword = File.ReadAllLines(@"7361766573/5361766544617461.txt");

            //fill nimlist with nim from the file
            for (int i = 0; i < filePassword.Length; i++)
            {
                nimList.AddRange(filePassword[i].Split(','));
            }

            //compare same nim only
            if (checkPassword(password, nimList[searchNim(nim, @"7361766573/5361766544617461.txt") + 1]))
            {
                //set login session, so we know which save is the logged on player
                setLoginSession(nim);

                //go to dashboard scene
                SceneManager.LoadScene("Dashboard");
            }

            else
            {
                PopUpManager.getInstance().showPopUp("Incorrect password!", false);
            }
        }

        else
        {
            //if textfield is null, show this popup
            if (nim == "" || password == "")
            {
                PopUpManager.getInstance().showPopUp("Don't leave any textfield blank!", false);
            }

            else
            {
                PopUpManager.getInstance().showPopUp("Wrong NIM!\nIf you don't have a save data yet, " +
                "choose 'New Game' to make a new save data.", false);
            }
        }
    }

    public static SaveManager getInstance()
    {
        return instance;
    }
}
