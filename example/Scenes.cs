/*
 * Builds every scene the game loads, one method per scene, from small helpers. obj places a named
 * object under a parent, at the scene root, or off-scene as a prefab. label, picture, fields,
 * addBar and addButton hang UI components on those objects. Manager scripts are added first, and
 * their methods are then bound as button listeners, so a click calls the component instance of the
 * scene being built. Prefabs and sprite arrays reach the scripts through their public fields, and
 * the order in which components are added is the order in which the engine runs their Start
 * methods.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

//In Unity's place, builds each scene that the scripts load: the objects they look up, their components and inspector
//values (blank placeholder art, named so that the screen tells them apart), and each button wired to its script method.
public static class Scenes
{
    /// <summary>
    /// The index order is shared. The same array names the character buttons and their Number
    /// labels, the avatar sprites of the dashboard, shop and inventory, and the player's animation
    /// controllers, so index 1 is Wizzard in each of them.
    /// </summary>
    private static readonly string[] avatars = { "Knight", "Wizzard", "Ninja", "Pirate", "HolyMage", "Fairy" };
    private static readonly string[] items = { "Coin Boost", "EXP Boost" };
    /// <summary>
    /// The twelve names serve, in this one order, as the badge sprites of RewardManager,
    /// DashboardManager and ProgressManager.
    /// </summary>
    private static readonly string[] badges = { "Speedster", "Perfectionist", "Big Spender", "Collector", "First Timer", "Warrior", "Quiz Master", "Shopaholic", "On a Roll", "Rising Star", "Veteran", "Legend" };

    public static void Build(string scene)
    {
        // The header line marks each load in the output. A name not matched below builds nothing,
        // and since the engine has already cleared the old scene, the screen is then empty.
        Console.WriteLine("== " + scene + " ==");
        switch (scene)
        {
            case GlobalSettings.MAIN_MENU_SCENE: mainMenu(); break;
            case GlobalSettings.DASHBOARD_SCENE: dashboard(); break;
            case GlobalSettings.TOEFL_SCENE: toefl(); break;
            case GlobalSettings.SHOP_SCENE: shop(); break;
            case GlobalSettings.INVENTORY_SCENE: inventory(); break;
            case GlobalSettings.PROGRESS_SCENE: progress(); break;
            case GlobalSettings.LESSONS_SCENE: lessons(); break;
            default: Console.WriteLine("no scene " + scene); break;
        }
    }

    private static void mainMenu()
    {
        // Starts run in add order, so SoundManager, SaveManager, MainMenuManager and PopUpManager
        // start before the components added to the panels below.
        GameObject managers = addManagers();
        SaveManager save = managers.AddComponent<SaveManager>();
        MainMenuManager menu = managers.AddComponent<MainMenuManager>();
        PopUpManager popUp = managers.AddComponent<PopUpManager>();

        GameObject main = obj("MainPanel");
        label("Title", main, "English for the TOEFL test");
        // Method groups bind to the MainMenuManager just added. Every panel in this scene is an
        // active root; this builder hides none of them.
        addButton("NewGameButton", main, menu.newGame);
        addButton("LoadGameButton", main, menu.loadGame);
        addButton("CreditsButton", main, menu.showCredits);
        addButton("ExitButton", main, menu.confirmExit);

        GameObject newPanel = obj("NewPanel");
        // The input fields are named by the values of the GlobalSettings constants, and those
        // values are the names that the type command must be given.
        fields(newPanel, GlobalSettings.NIM_FIELD, GlobalSettings.NAME_FIELD, GlobalSettings.PASSWORD_FIELD, GlobalSettings.REPEAT_PASS_FIELD);
        addButton("CreateButton", newPanel, save.createSave);
        addButton("NewBackButton", newPanel, menu.backToMenu);

        GameObject characters = obj("CharacterPanel");
        for (int i = 0; i < avatars.Length; i++)
        {
            Button character = addButton(avatars[i] + "Button", characters);
            // The listener is bound to the button's own ButtonSelector, so each avatar button
            // calls its own instance.
            character.onClick.AddListener(character.gameObject.AddComponent<ButtonSelector>().selectProfile);
            picture("Picture", character.gameObject, avatars[i]);
            // The Number label holds the avatar's index as text; for example, NinjaButton's reads
            // "2".
            label("Number", character.gameObject, i.ToString());
        }
        addButton("ConfirmButton", characters, save.addPlayerData);
        addButton("CharacterBackButton", characters, menu.backToMenu);

        GameObject load = obj("LoadPanel");
        // Appending 2 keeps these names apart from the new-game fields. Both panels exist at once,
        // and GameObject.Find and the type command each return the first match in root order,
        // which would be NewPanel's.
        fields(load, GlobalSettings.NIM_FIELD + 2, GlobalSettings.PASSWORD_FIELD + 2);
        addButton("LoadButton", load, save.loadSave);
        addButton("LoadBackButton", load, menu.backToMenu);

        GameObject credits = obj("CreditsPanel");
        label("CreditsText", credits, "Made by the game's team");
        addButton("CreditsBackButton", credits, menu.backToMenu);

        // This scene's pop-up has no reward part; its confirmation holds NoButton from addPopUp
        // and the YesButton added here.
        GameObject confirmation = addPopUp(popUp, false);
        addButton("YesButton", confirmation, menu.closeGame);
    }

    private static void dashboard()
    {
        GameObject managers = addManagers();
        DashboardManager dashboard = managers.AddComponent<DashboardManager>();
        managers.AddComponent<LevelManager>();
        RewardManager reward = addReward(managers);
        PopQuiz quiz = managers.AddComponent<PopQuiz>();
        PopUpManager popUp = managers.AddComponent<PopUpManager>();

        // The button is a prefab, never in Roots, so look does not list it, GameObject.Find cannot
        // reach it, and it runs no Start or Update. When a script instantiates it, the copy's
        // listener is rewired to the copy's own ButtonSelector.
        GameObject button = obj("CustomizationButton", null, false);
        picture(button);
        button.AddComponent<Button>().onClick.AddListener(button.AddComponent<ButtonSelector>().selectCustomization);
        dashboard.button = button;
        dashboard.avatarSprite = arts(avatars, " avatar");
        dashboard.badgeSprite = arts(badges, " badge");

        GameObject profile = obj("Profile");
        labels(profile, "PlayerNim", "PlayerName", "PlayerLevel", "WelcomeText");
        picture("Avatar", profile);
        picture("Badge", profile);
        addBar("ExpBar", profile);
        label("ExpText", profile);

        GameObject menu = obj("Menu");
        addButton("LessonsButton", menu, dashboard.loadLessons);
        addButton("ProgressButton", menu, dashboard.loadProgress);
        addButton("BattleButton", menu, dashboard.loadToefl);
        addButton("ShopButton", menu, dashboard.loadShop);
        addButton("InventoryButton", menu, dashboard.loadInventory);
        addButton("TutorialButton", menu, dashboard.showBasicsTutorial);
        addButton("EditProfileButton", menu, dashboard.showEditPanel);
        addButton("AccountButton", menu, dashboard.showAccountPanel);

        GameObject account = obj("AccountPanel");
        // REPEAT_PASS_FIELD also names a field in the main menu, but only one scene exists at a
        // time, so the two do not clash.
        fields(account, GlobalSettings.OLD_PASSWORD_FIELD, GlobalSettings.NEW_PASSWORD_FIELD, GlobalSettings.REPEAT_PASS_FIELD);
        addButton("ChangePasswordButton", account, dashboard.changePassword);
        // A second fields call places PASSWORD_FIELD after ChangePasswordButton among the panel's
        // children, and so also in look's listing.
        fields(account, GlobalSettings.PASSWORD_FIELD);
        addButton("DeleteButton", account, dashboard.confirmDeletion);
        addButton("LogOutButton", account, dashboard.confirmLogOut);
        addButton("AccountCloseButton", account, dashboard.closePanels);

        GameObject edit = obj("EditPanel");
        fields(edit, GlobalSettings.NAME_FIELD);
        obj("BadgePosition", obj("BadgeContent", edit));
        obj("AvatarPosition", obj("AvatarContent", edit));
        addButton("SaveButton", edit, dashboard.saveEdits);
        addButton("EditCloseButton", edit, dashboard.closePanels);

        GameObject tutorial = obj("BasicsTutorial");
        label("TutorialText", tutorial, "Learn in Lessons, fight in Battle, spend coins in the Shop and use items from the Inventory.");
        addButton("TutorialCloseButton", tutorial, dashboard.closePanels);

        GameObject quizPanel = obj("PopQuizPanel");
        label(GlobalSettings.QUESTION_TEXT, quizPanel);
        // Each quiz answer gets its own ButtonSelector and a blank Text child; the question label
        // above also starts empty.
        foreach (string answer in new[] { "AButton", "BButton", "CButton", "DButton" })
        {
            Button choice = addButton(answer, quizPanel);
            choice.onClick.AddListener(choice.gameObject.AddComponent<ButtonSelector>().selectAnswer);
            label("Text", choice.gameObject);
        }
        addButton("SubmitButton", quizPanel, quiz.submitAnswer);

        // The dashboard's pop-up is the only one built with the reward part: a title, the "+"
        // QUIZ_REWARD coin text and a coin picture.
        GameObject confirmation = addPopUp(popUp, true);
        // Both yes buttons share one Confirmation object and stay active together; this builder
        // does not choose between them.
        addButton("YesButtonExit", confirmation, dashboard.loadMainMenu);
        addButton("YesButtonDelete", confirmation, dashboard.deleteSaveData);
        addBadgePopUp(reward);
    }

    private static void toefl()
    {
        GameObject managers = addManagers();
        LevelManager level = managers.AddComponent<LevelManager>();
        RewardManager reward = addReward(managers);
        PopUpManager popUp = managers.AddComponent<PopUpManager>();
        // Because runStarts walks components in the order they were added, ToeflManager's Start
        // runs after those of PreTestManager and of the Timer added just below.
        PreTestManager preTest = managers.AddComponent<PreTestManager>();
        preTest.tutorialSprite = arts(new[] { "1", "2", "3" }, " battle tutorial");
        GameObject battle = obj("Battle");
        label("Timer", battle).gameObject.AddComponent<Timer>();
        ToeflManager toefl = managers.AddComponent<ToeflManager>();
        // The listening audio source sits on its own root object, apart from the SoundManager's
        // source on Managers.
        toefl.listeningQuestions = obj("ListeningAudio").AddComponent<AudioSource>();

        // The player gets one controller per avatar in the avatars' order, "Knight animation"
        // first; the enemy gets three, one per section.
        addFighter<Player>("Player", battle, avatars.Select(a => a + " animation").ToArray());
        addFighter<Enemy>("Enemy", battle, "listening enemy animation", "structure enemy animation", "reading enemy animation");
        addBar("PlayerHP", battle);
        addBar("EnemyHP", battle);
        label(GlobalSettings.QUESTION_TEXT, battle);
        foreach (string answer in new[] { "AButton", "BButton", "CButton", "DButton" })
        {
            Button choice = addButton(answer, battle);
            choice.onClick.AddListener(choice.gameObject.AddComponent<ButtonManager>().checkOption);
            label("Text", choice.gameObject);
        }
        // AttackButton's only listener is checkCorrectness; a ButtonManager is attached to the
        // same object as well.
        addButton("AttackButton", battle, toefl.checkCorrectness).gameObject.AddComponent<ButtonManager>();
        addButton("PreviousButton", battle, toefl.previousQuestion);
        addButton("NextButton", battle, toefl.nextQuestion);
        addButton("QuestionListButton", battle, toefl.showQuestionList);
        addButton("SubmitButton", battle, toefl.confirmSubmit);
        addButton("ExitButton", battle, toefl.confirmExit);
        addButton("PlayButton", obj("ListeningSection", battle), toefl.playAudio);

        GameObject list = obj("QuestionList");
        // There is one button per question, Button1 through ButtonN for NUMBER_LIMIT N; with i = 3
        // the button is Button3 and its Text reads "3".
        for (int i = 1; i <= GlobalSettings.NUMBER_LIMIT; i++)
        {
            Button number = addButton("Button" + i, list);
            number.onClick.AddListener(number.gameObject.AddComponent<ButtonManager>().loadNumber);
            picture(number.gameObject, "number");
            label("Text", number.gameObject, i.ToString());
        }
        addButton("ListCloseButton", list, toefl.hideQuestionList);

        GameObject levels = obj("LevelsPanel");
        foreach (string mode in new[] { "Warm Up", "Listening", "Structure", "Reading" })
        {
            // The mode's name, spaces included, becomes the button's name; "click Warm Up" still
            // reaches it because the click command takes all the text after the first space.
            Button modeButton = addButton(mode, levels);
            modeButton.onClick.AddListener(modeButton.gameObject.AddComponent<ButtonSelector>().selectMode);
            modeButton.onClick.AddListener(preTest.closePanels);
            // Invoke runs listeners in the order they were added, each inside its own Engine.call,
            // so the mode is selected before initializeBattle runs, and an exception in one
            // listener does not stop the next.
            modeButton.onClick.AddListener(toefl.initializeBattle);
        }
        addButton("BattleTutorialButton", levels, preTest.showBattleTutorial);
        addButton("LevelsBackButton", levels, toefl.backToDashboard);

        GameObject tutorial = obj("BattleTutorial");
        picture("TutorialImage", tutorial);
        addButton("PreviousTutorialButton", tutorial, preTest.previousTutorial);
        addButton("NextTutorialButton", tutorial, preTest.nextTutorial);
        // Listeners run left to right: the panels close first and then the level list shows.
        // YesSubmitButton below likewise hides the pop-up before submit runs.
        addButton("TutorialCloseButton", tutorial, preTest.closePanels, preTest.showBattleLevels);

        GameObject score = obj("ScorePanel");
        labels(score, "ScoreText", "CoinText", "ExpText");
        picture("WinImage", score, "win");
        picture("LoseImage", score, "lose");
        addButton("RetryButton", score, toefl.retry);
        addButton("ShowAnswersButton", score, toefl.showAnswers);
        addButton("ScoreBackButton", score, toefl.backToDashboard);

        GameObject confirmation = addPopUp(popUp, false);
        addButton("YesCloseButton", confirmation, toefl.backToDashboard);
        addButton("YesSubmitButton", confirmation, popUp.hidePopUp, toefl.submit);

        GameObject levelUp = obj("LevelPopUp");
        labels(levelUp, "LevelText", "LevelUpText");
        addButton("LevelOKButton", levelUp, level.hideLevelPopUp);
        addBadgePopUp(reward);
    }

    private static void shop()
    {
        GameObject managers = addManagers();
        RewardManager reward = addReward(managers);
        ShopManager shop = managers.AddComponent<ShopManager>();
        PurchaseManager purchase = managers.AddComponent<PurchaseManager>();

        // The sale button is a prefab for the shop to clone. It carries its own PurchaseManager,
        // separate from the one on Managers that serves the amount and confirmation buttons.
        GameObject saleButton = obj("SaleButton", null, false);
        saleButton.AddComponent<Button>();
        picture(saleButton);
        saleButton.AddComponent<PurchaseManager>();
        labels(saleButton, "PriceText", "NameText");
        picture("SaleImage", saleButton);
        shop.saleButton = saleButton;
        shop.avatarSprite = arts(avatars, " avatar");
        shop.itemSprite = arts(items, "");

        GameObject shopkeeper = obj("Shopkeeper");
        picture("happy", shopkeeper, "happy shopkeeper");
        picture("angry", shopkeeper, "angry shopkeeper");
        label("ShopDialogue", shopkeeper);
        label("PlayerMoney", shopkeeper);
        // Scale 0 hides this label from look, whose walk skips objects with x scale 0, yet
        // GameObject.Find, which checks only activeSelf, still finds it.
        label("tempPrice", shopkeeper, "0").transform.localScale = new Vector3(0, 0, 0);

        GameObject tabs = obj("Tabs");
        addButton("AvatarTabButton", tabs, shop.showAvatarTab);
        addButton("ItemTabButton", tabs, shop.showItemTab);
        GameObject content = obj("Content");
        obj("AvatarContent", content);
        obj("ItemContent", content);
        shop.buttonPosition = obj("ButtonPosition", content);

        GameObject amount = obj("AmountPanel");
        // Each press runs decrease or increase first and changePrice after it.
        addButton("MinusButton", amount, purchase.decrease, purchase.changePrice);
        label("AmountText", amount, "1");
        addButton("PlusButton", amount, purchase.increase, purchase.changePrice);

        GameObject confirmation = obj("ConfirmationPanel");
        addButton("BuyButton", confirmation, purchase.purchaseItem);
        addButton("CancelButton", confirmation, purchase.cancelPurchase);

        addBadgePopUp(reward);
        addButton("BackButton", obj("Back"), shop.backToDashboard);
    }

    private static void inventory()
    {
        GameObject managers = addManagers();
        RewardManager reward = addReward(managers);
        PopUpManager popUp = managers.AddComponent<PopUpManager>();
        InventoryManager inventory = managers.AddComponent<InventoryManager>();
        // Both prefabs come from one helper: the item button has an ItemQuantity label, and the
        // avatar button has none.
        inventory.itemButton = inventoryButton("Item", true);
        inventory.avatarButton = inventoryButton("Avatar", false);
        inventory.itemSprite = arts(items, "");
        inventory.avatarSprite = arts(avatars, " avatar");

        GameObject details = obj("Details");
        labels(details, "NameText", "DescriptionText");
        picture("DetailImage", details);
        addButton("UseButton", details, inventory.useItem);
        obj("ItemPosition", obj("InventoryContent"));

        addPopUp(popUp, false);
        addBadgePopUp(reward);
        addButton("BackButton", obj("Back"), inventory.backToDashboard);
    }

    private static void progress()
    {
        // Neither this scene nor lessons calls addManagers, so neither has a SoundManager or
        // AudioSource; here "Managers" holds only the ProgressManager.
        ProgressManager progress = obj("Managers").AddComponent<ProgressManager>();
        progress.badgeImage = arts(badges, " badge");

        GameObject achievement = obj("AchievementButton", null, false);
        achievement.AddComponent<Button>();
        achievement.AddComponent<BadgeViewer>();
        picture("BadgeImage", achievement);
        label("BadgeName", achievement);
        label("Obtained", achievement, "Obtained");
        progress.achievementButton = achievement;

        GameObject summary = obj("Summary");
        labels(summary, "AchievementPercent", "AchievementProgress");
        addBar("AchievementBar", summary);
        label("HighScoreText", summary);
        addButton("AchievementsButton", summary, progress.showAchievements);
        addButton("StatisticsButton", summary, progress.showStatistics);

        // Three nested objects are built in one expression: AchievementPanel is the root,
        // AchievementContent its child, and AchievementPosition, the one handed to the script, the
        // innermost.
        progress.achievementPosition = obj("AchievementPosition", obj("AchievementContent", obj("AchievementPanel")));

        GameObject details = obj("BadgeDetails");
        labels(details, "BadgeTitle", "DetailsText");
        picture("DetailImage", details);
        addButton("DetailsCloseButton", details, progress.hideDetails);

        GameObject statistics = obj("StatisticsPanel");
        label("AllDataText", obj("Content", statistics));
        // Blank lines in the text separate the groups; look prints each newline as \n, so the
        // label still takes one output line.
        label("StatisticsLabels", statistics, "Best score\nWorst score\n\nFastest time\nSlowest time\n\nAverage score\nAverage time");
        label("StatisticsText", statistics);

        addButton("CloseButton", obj("Close"), progress.closePanels);
        addButton("BackButton", obj("Back"), progress.backToDashboard);
    }

    private static void lessons()
    {
        LessonsManager lessons = obj("LessonsManager").AddComponent<LessonsManager>();
        GameObject lessonButton = obj("LessonButton", null, false);
        lessonButton.AddComponent<Button>().onClick.AddListener(lessonButton.AddComponent<LessonLoader>().showLesson);
        label("Text", lessonButton);
        lessons.lessonButton = lessonButton;
        lessons.buttonPosition = obj("ButtonPosition", obj("Content"));
        // A RawImage without a texture, so look lists this panel only once a texture is set.
        obj("LessonPanel").AddComponent<RawImage>();
        addButton("BackButton", obj("Back"), lessons.backToDahsboard);
    }

    //"Managers" with the sound manager first: its audio source and its clips
    private static GameObject addManagers()
    {
        GameObject managers = obj("Managers");
        managers.AddComponent<AudioSource>();
        managers.AddComponent<SoundManager>().audioclips = new[] { "click", "attack", "positive", "negative", "obtain" }.Select(c => new AudioClip { name = c }).ToArray();
        return managers;
    }

    private static RewardManager addReward(GameObject managers)
    {
        RewardManager reward = managers.AddComponent<RewardManager>();
        // The badge sprites follow the badges order, so index 0 is "Speedster badge".
        reward.badgeSprites = arts(badges, " badge");
        return reward;
    }

    //the pop-up that PopUpManager shows; returns its confirmation part for the scene's yes buttons
    private static GameObject addPopUp(PopUpManager popUp, bool withReward)
    {
        GameObject panel = obj("PopUp");
        if (withReward)
        {
            label("TitleText", panel);
            label("CoinText", panel, "+" + GlobalSettings.QUIZ_REWARD);
            picture("CoinImage", panel, "coin");
        }
        label("Notification", panel);
        // OKButton and NoButton both only hide the pop-up; the scene's yes buttons go under the
        // Confirmation object that is returned.
        addButton("OKButton", panel, popUp.hidePopUp);
        GameObject confirmation = obj("Confirmation", panel);
        addButton("NoButton", confirmation, popUp.hidePopUp);
        return confirmation;
    }

    private static void addBadgePopUp(RewardManager reward)
    {
        GameObject panel = obj("BadgePopUp");
        picture("NewBadgeImage", panel);
        label("NewBadgeText", panel);
        addButton("BadgeOKButton", panel, reward.closeBadgePopUp);
    }

    private static GameObject inventoryButton(string kind, bool withQuantity)
    {
        // The object is named kind + "Button", for example ItemButton, and its border pictures are
        // ItemBorder and ItemSelected.
        GameObject button = obj(kind + "Button", null, false);
        button.AddComponent<Button>();
        picture(button);
        button.AddComponent<DetailViewer>();
        picture(kind + "Border", button, "border");
        picture(kind + "Selected", button, "selected border");
        if (withQuantity)
            label("ItemQuantity", button);
        return button;
    }

    private static void addFighter<T>(string name, GameObject parent, params string[] controllers) where T : Character, new()
    {
        GameObject fighter = obj(name, parent);
        fighter.AddComponent<Animator>();
        fighter.AddComponent<SpriteRenderer>();
        // The fighter gets one controller per name, in the order given. The Animator's own
        // controller stays null, so look shows no animation until one is assigned.
        fighter.AddComponent<T>().controller = controllers.Select(c => new RuntimeAnimatorController { name = c }).ToArray();
    }

    private static void addBar(string name, GameObject parent)
    {
        GameObject bar = obj(name, parent);
        HealthBar health = bar.AddComponent<HealthBar>();
        // HealthBar gets the Slider on its own object and the Fill picture as a child.
        health.slider = bar.AddComponent<Slider>();
        health.fill = picture(name + "Fill", bar, "bar fill");
        // Three keys at even steps give red at 0, yellow at 0.5 and green at 1. Evaluate(0.25)
        // computes at = 0.5, i = 0 and t = 0.5, giving (1, 0.5, 0).
        health.gradient = new Gradient { colorKeys = new[] { new Color(1, 0, 0), new Color(1, 1, 0), new Color(0, 1, 0) } };
    }

    //an object of the scene, or a prefab when inScene is false
    private static GameObject obj(string name, GameObject parent = null, bool inScene = true)
    {
        // With a parent, the object joins the parent's children and never Roots, whatever inScene
        // says. With neither, it is a prefab outside Roots, so it is never shown or started.
        var gameObject = new GameObject(name);
        if (parent != null)
            gameObject.transform.parent = parent.transform;
        else if (inScene)
            Engine.Roots.Add(gameObject);
        return gameObject;
    }

    private static Text label(string name, GameObject parent, string text = "")
    {
        Text label = obj(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    private static void labels(GameObject parent, params string[] names)
    {
        foreach (string name in names)
        {
            label(name, parent);
        }
    }

    private static void fields(GameObject parent, params string[] names)
    {
        foreach (string name in names)
        {
            obj(name, parent).AddComponent<InputField>();
        }
    }

    private static Image picture(string name, GameObject parent, string sprite = null) => picture(obj(name, parent), sprite);

    private static Image picture(GameObject gameObject, string sprite = null)
    {
        Image image = gameObject.AddComponent<Image>();
        // Without a sprite name the sprite stays null, and look lists a picture only when it has a
        // sprite.
        image.sprite = sprite == null ? null : new Sprite { name = sprite };
        return image;
    }

    /// <summary>
    /// Each sprite is named the entry plus the suffix: "Knight" + " avatar" gives "Knight avatar",
    /// while items pass "" and keep their plain names.
    /// </summary>
    private static Sprite[] arts(string[] names, string suffix) => names.Select(n => new Sprite { name = n + suffix }).ToArray();

    private static Button addButton(string name, GameObject parent, params UnityAction[] calls)
    {
        Button button = obj(name, parent).AddComponent<Button>();
        foreach (UnityAction call in calls)
        {
            // Listeners are added in argument order, which is the order a click runs them; with no
            // calls, the button has none.
            button.onClick.AddListener(call);
        }
        return button;
    }
}
