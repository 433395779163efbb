using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

//In Unity's place, builds each scene that the scripts load: the objects they look up, their components and inspector
//values (blank placeholder art, named so that the screen tells them apart), and each button wired to its script method.
public static class Scenes
{
    private static readonly string[] avatars = { "Knight", "Wizzard", "Ninja", "Pirate", "HolyMage", "Fairy" };
    private static readonly string[] items = { "Coin Boost", "EXP Boost" };
    private static readonly string[] badges = { "Speedster", "Perfectionist", "Big Spender", "Collector", "First Timer", "Warrior", "Quiz Master", "Shopaholic", "On a Roll", "Rising Star", "Veteran", "Legend" };

    public static void Build(string scene)
    {
        Console.WriteLine("== " + scene + " ==");
        switch (scene)
        {
            case GlobalSettings.MAIN_MENU_SCENE: MainMenu(); break;
            case GlobalSettings.DASHBOARD_SCENE: Dashboard(); break;
            case GlobalSettings.TOEFL_SCENE: Toefl(); break;
            case GlobalSettings.SHOP_SCENE: Shop(); break;
            case GlobalSettings.INVENTORY_SCENE: Inventory(); break;
            case GlobalSettings.PROGRESS_SCENE: Progress(); break;
            case GlobalSettings.LESSONS_SCENE: Lessons(); break;
            default: Console.WriteLine("no scene " + scene); break;
        }
    }

    private static void MainMenu()
    {
        GameObject managers = Managers();
        SaveManager save = managers.AddComponent<SaveManager>();
        MainMenuManager menu = managers.AddComponent<MainMenuManager>();
        PopUpManager popUp = managers.AddComponent<PopUpManager>();

        GameObject main = Obj("MainPanel");
        Label("Title", main, "TOEFL Battle");
        Btn("NewGameButton", main, menu.newGame);
        Btn("LoadGameButton", main, menu.loadGame);
        Btn("CreditsButton", main, menu.showCredits);
        Btn("ExitButton", main, menu.confirmExit);

        GameObject newPanel = Obj("NewPanel");
        Fields(newPanel, GlobalSettings.NIM_FIELD, GlobalSettings.NAME_FIELD, GlobalSettings.PASSWORD_FIELD, GlobalSettings.REPEAT_PASS_FIELD);
        Btn("CreateButton", newPanel, save.createSave);
        Btn("NewBackButton", newPanel, menu.backToMenu);

        GameObject characters = Obj("CharacterPanel");
        for (int i = 0; i < avatars.Length; i++)
        {
            Button character = Btn(avatars[i] + "Button", characters);
            character.onClick.AddListener(character.gameObject.AddComponent<ButtonSelector>().selectProfile);
            Picture("Picture", character.gameObject, avatars[i]);
            Label("Number", character.gameObject, i.ToString());
        }
        Btn("ConfirmButton", characters, save.addPlayerData);
        Btn("CharacterBackButton", characters, menu.backToMenu);

        GameObject load = Obj("LoadPanel");
        Fields(load, GlobalSettings.NIM_FIELD + 2, GlobalSettings.PASSWORD_FIELD + 2);
        Btn("LoadButton", load, save.loadSave);
        Btn("LoadBackButton", load, menu.backToMenu);

        GameObject credits = Obj("CreditsPanel");
        Label("CreditsText", credits, "Made by the TOEFL Battle team");
        Btn("CreditsBackButton", credits, menu.backToMenu);

        GameObject confirmation = PopUp(popUp, false);
        Btn("YesButton", confirmation, menu.closeGame);
    }

    private static void Dashboard()
    {
        GameObject managers = Managers();
        DashboardManager dashboard = managers.AddComponent<DashboardManager>();
        managers.AddComponent<LevelManager>();
        RewardManager reward = Reward(managers);
        PopQuiz quiz = managers.AddComponent<PopQuiz>();
        PopUpManager popUp = managers.AddComponent<PopUpManager>();

        GameObject button = Obj("CustomizationButton", null, false);
        Picture(button);
        button.AddComponent<Button>().onClick.AddListener(button.AddComponent<ButtonSelector>().selectCustomization);
        dashboard.button = button;
        dashboard.avatarSprite = Arts(avatars, " avatar");
        dashboard.badgeSprite = Arts(badges, " badge");

        GameObject profile = Obj("Profile");
        Labels(profile, "PlayerNim", "PlayerName", "PlayerLevel", "WelcomeText");
        Picture("Avatar", profile);
        Picture("Badge", profile);
        Bar("ExpBar", profile);
        Label("ExpText", profile);

        GameObject menu = Obj("Menu");
        Btn("LessonsButton", menu, dashboard.loadLessons);
        Btn("ProgressButton", menu, dashboard.loadProgress);
        Btn("BattleButton", menu, dashboard.loadToefl);
        Btn("ShopButton", menu, dashboard.loadShop);
        Btn("InventoryButton", menu, dashboard.loadInventory);
        Btn("TutorialButton", menu, dashboard.showBasicsTutorial);
        Btn("EditProfileButton", menu, dashboard.showEditPanel);
        Btn("AccountButton", menu, dashboard.showAccountPanel);

        GameObject account = Obj("AccountPanel");
        Fields(account, GlobalSettings.OLD_PASSWORD_FIELD, GlobalSettings.NEW_PASSWORD_FIELD, GlobalSettings.REPEAT_PASS_FIELD);
        Btn("ChangePasswordButton", account, dashboard.changePassword);
        Fields(account, GlobalSettings.PASSWORD_FIELD);
        Btn("DeleteButton", account, dashboard.confirmDeletion);
        Btn("LogOutButton", account, dashboard.confirmLogOut);
        Btn("AccountCloseButton", account, dashboard.closePanels);

        GameObject edit = Obj("EditPanel");
        Fields(edit, GlobalSettings.NAME_FIELD);
        Obj("BadgePosition", Obj("BadgeContent", edit));
        Obj("AvatarPosition", Obj("AvatarContent", edit));
        Btn("SaveButton", edit, dashboard.saveEdits);
        Btn("EditCloseButton", edit, dashboard.closePanels);

        GameObject tutorial = Obj("BasicsTutorial");
        Label("TutorialText", tutorial, "Learn in Lessons, fight in Battle, spend coins in the Shop and use items from the Inventory.");
        Btn("TutorialCloseButton", tutorial, dashboard.closePanels);

        GameObject quizPanel = Obj("PopQuizPanel");
        Label(GlobalSettings.QUESTION_TEXT, quizPanel);
        foreach (string answer in new[] { "AButton", "BButton", "CButton", "DButton" })
        {
            Button choice = Btn(answer, quizPanel);
            choice.onClick.AddListener(choice.gameObject.AddComponent<ButtonSelector>().selectAnswer);
            Label("Text", choice.gameObject);
        }
        Btn("SubmitButton", quizPanel, quiz.submitAnswer);

        GameObject confirmation = PopUp(popUp, true);
        Btn("YesButtonExit", confirmation, dashboard.loadMainMenu);
        Btn("YesButtonDelete", confirmation, dashboard.deleteSaveData);
        BadgePopUp(reward);
    }

    private static void Toefl()
    {
        GameObject managers = Managers();
        LevelManager level = managers.AddComponent<LevelManager>();
        RewardManager reward = Reward(managers);
        PopUpManager popUp = managers.AddComponent<PopUpManager>();
        PreTestManager preTest = managers.AddComponent<PreTestManager>();
        preTest.tutorialSprite = Arts(new[] { "1", "2", "3" }, " battle tutorial");
        GameObject battle = Obj("Battle");
        Label("Timer", battle).gameObject.AddComponent<Timer>();
        ToeflManager toefl = managers.AddComponent<ToeflManager>();
        toefl.listeningQuestions = Obj("ListeningAudio").AddComponent<AudioSource>();

        Fighter<Player>("Player", battle, avatars.Select(a => a + " animation").ToArray());
        Fighter<Enemy>("Enemy", battle, "listening enemy animation", "structure enemy animation", "reading enemy animation");
        Bar("PlayerHP", battle);
        Bar("EnemyHP", battle);
        Label(GlobalSettings.QUESTION_TEXT, battle);
        foreach (string answer in new[] { "AButton", "BButton", "CButton", "DButton" })
        {
            Button choice = Btn(answer, battle);
            choice.onClick.AddListener(choice.gameObject.AddComponent<ButtonManager>().checkOption);
            Label("Text", choice.gameObject);
        }
        Btn("AttackButton", battle, toefl.checkCorrectness).gameObject.AddComponent<ButtonManager>();
        Btn("PreviousButton", battle, toefl.previousQuestion);
        Btn("NextButton", battle, toefl.nextQuestion);
        Btn("QuestionListButton", battle, toefl.showQuestionList);
        Btn("SubmitButton", battle, toefl.confirmSubmit);
        Btn("ExitButton", battle, toefl.confirmExit);
        Btn("PlayButton", Obj("ListeningSection", battle), toefl.playAudio);

        GameObject list = Obj("QuestionList");
        for (int i = 1; i <= GlobalSettings.NUMBER_LIMIT; i++)
        {
            Button number = Btn("Button" + i, list);
            number.onClick.AddListener(number.gameObject.AddComponent<ButtonManager>().loadNumber);
            Picture(number.gameObject, "number");
            Label("Text", number.gameObject, i.ToString());
        }
        Btn("ListCloseButton", list, toefl.hideQuestionList);

        GameObject levels = Obj("LevelsPanel");
        foreach (string mode in new[] { "Warm Up", "Listening", "Structure", "Reading" })
        {
            Button modeButton = Btn(mode, levels);
            modeButton.onClick.AddListener(modeButton.gameObject.AddComponent<ButtonSelector>().selectMode);
            modeButton.onClick.AddListener(preTest.closePanels);
            modeButton.onClick.AddListener(toefl.initializeBattle);
        }
        Btn("BattleTutorialButton", levels, preTest.showBattleTutorial);
        Btn("LevelsBackButton", levels, toefl.backToDashboard);

        GameObject tutorial = Obj("BattleTutorial");
        Picture("TutorialImage", tutorial);
        Btn("PreviousTutorialButton", tutorial, preTest.previousTutorial);
        Btn("NextTutorialButton", tutorial, preTest.nextTutorial);
        Btn("TutorialCloseButton", tutorial, preTest.closePanels, preTest.showBattleLevels);

        GameObject score = Obj("ScorePanel");
        Labels(score, "ScoreText", "CoinText", "ExpText");
        Picture("WinImage", score, "win");
        Picture("LoseImage", score, "lose");
        Btn("RetryButton", score, toefl.retry);
        Btn("ShowAnswersButton", score, toefl.showAnswers);
        Btn("ScoreBackButton", score, toefl.backToDashboard);

        GameObject confirmation = PopUp(popUp, false);
        Btn("YesCloseButton", confirmation, toefl.backToDashboard);
        Btn("YesSubmitButton", confirmation, popUp.hidePopUp, toefl.submit);

        GameObject levelUp = Obj("LevelPopUp");
        Labels(levelUp, "LevelText", "LevelUpText");
        Btn("LevelOKButton", levelUp, level.hideLevelPopUp);
        BadgePopUp(reward);
    }

    private static void Shop()
    {
        GameObject managers = Managers();
        RewardManager reward = Reward(managers);
        ShopManager shop = managers.AddComponent<ShopManager>();
        PurchaseManager purchase = managers.AddComponent<PurchaseManager>();

        GameObject saleButton = Obj("SaleButton", null, false);
        saleButton.AddComponent<Button>();
        Picture(saleButton);
        saleButton.AddComponent<PurchaseManager>();
        Labels(saleButton, "PriceText", "NameText");
        Picture("SaleImage", saleButton);
        shop.saleButton = saleButton;
        shop.avatarSprite = Arts(avatars, " avatar");
        shop.itemSprite = Arts(items, "");

        GameObject shopkeeper = Obj("Shopkeeper");
        Picture("happy", shopkeeper, "happy shopkeeper");
        Picture("angry", shopkeeper, "angry shopkeeper");
        Label("ShopDialogue", shopkeeper);
        Label("PlayerMoney", shopkeeper);
        Label("tempPrice", shopkeeper, "0").transform.localScale = new Vector3(0, 0, 0);

        GameObject tabs = Obj("Tabs");
        Btn("AvatarTabButton", tabs, shop.showAvatarTab);
        Btn("ItemTabButton", tabs, shop.showItemTab);
        GameObject content = Obj("Content");
        Obj("AvatarContent", content);
        Obj("ItemContent", content);
        shop.buttonPosition = Obj("ButtonPosition", content);

        GameObject amount = Obj("AmountPanel");
        Btn("MinusButton", amount, purchase.decrease, purchase.changePrice);
        Label("AmountText", amount, "1");
        Btn("PlusButton", amount, purchase.increase, purchase.changePrice);

        GameObject confirmation = Obj("ConfirmationPanel");
        Btn("BuyButton", confirmation, purchase.purchaseItem);
        Btn("CancelButton", confirmation, purchase.cancelPurchase);

        BadgePopUp(reward);
        Btn("BackButton", Obj("Back"), shop.backToDashboard);
    }

    private static void Inventory()
    {
        GameObject managers = Managers();
        RewardManager reward = Reward(managers);
        PopUpManager popUp = managers.AddComponent<PopUpManager>();
        InventoryManager inventory = managers.AddComponent<InventoryManager>();
        inventory.itemButton = InventoryButton("Item", true);
        inventory.avatarButton = InventoryButton("Avatar", false);
        inventory.itemSprite = Arts(items, "");
        inventory.avatarSprite = Arts(avatars, " avatar");

        GameObject details = Obj("Details");
        Labels(details, "NameText", "DescriptionText");
        Picture("DetailImage", details);
        Btn("UseButton", details, inventory.useItem);
        Obj("ItemPosition", Obj("InventoryContent"));

        PopUp(popUp, false);
        BadgePopUp(reward);
        Btn("BackButton", Obj("Back"), inventory.backToDashboard);
    }

    private static void Progress()
    {
        ProgressManager progress = Obj("Managers").AddComponent<ProgressManager>();
        progress.badgeImage = Arts(badges, " badge");

        GameObject achievement = Obj("AchievementButton", null, false);
        achievement.AddComponent<Button>();
        achievement.AddComponent<BadgeViewer>();
        Picture("BadgeImage", achievement);
        Label("BadgeName", achievement);
        Label("Obtained", achievement, "Obtained");
        progress.achievementButton = achievement;

        GameObject summary = Obj("Summary");
        Labels(summary, "AchievementPercent", "AchievementProgress");
        Bar("AchievementBar", summary);
        Label("HighScoreText", summary);
        Btn("AchievementsButton", summary, progress.showAchievements);
        Btn("StatisticsButton", summary, progress.showStatistics);

        progress.achievementPosition = Obj("AchievementPosition", Obj("AchievementContent", Obj("AchievementPanel")));

        GameObject details = Obj("BadgeDetails");
        Labels(details, "BadgeTitle", "DetailsText");
        Picture("DetailImage", details);
        Btn("DetailsCloseButton", details, progress.hideDetails);

        GameObject statistics = Obj("StatisticsPanel");
        Label("AllDataText", Obj("Content", statistics));
        Label("StatisticsLabels", statistics, "Best score\nWorst score\n\nFastest time\nSlowest time\n\nAverage score\nAverage time");
        Label("StatisticsText", statistics);

        Btn("CloseButton", Obj("Close"), progress.closePanels);
        Btn("BackButton", Obj("Back"), progress.backToDashboard);
    }

    private static void Lessons()
    {
        LessonsManager lessons = Obj("LessonsManager").AddComponent<LessonsManager>();
        GameObject lessonButton = Obj("LessonButton", null, false);
        lessonButton.AddComponent<Button>().onClick.AddListener(lessonButton.AddComponent<LessonLoader>().showLesson);
        Label("Text", lessonButton);
        lessons.lessonButton = lessonButton;
        lessons.buttonPosition = Obj("ButtonPosition", Obj("Content"));
        Obj("LessonPanel").AddComponent<RawImage>();
        Btn("BackButton", Obj("Back"), lessons.backToDahsboard);
    }

    //"Managers" with the sound manager first: its audio source and its clips
    private static GameObject Managers()
    {
        GameObject managers = Obj("Managers");
        managers.AddComponent<AudioSource>();
        managers.AddComponent<SoundManager>().audioclips = new[] { "click", "attack", "positive", "negative", "obtain" }.Select(c => new AudioClip { name = c }).ToArray();
        return managers;
    }

    private static RewardManager Reward(GameObject managers)
    {
        RewardManager reward = managers.AddComponent<RewardManager>();
        reward.badgeSprites = Arts(badges, " badge");
        return reward;
    }

    //the pop-up that PopUpManager shows; returns its confirmation part for the scene's yes buttons
    private static GameObject PopUp(PopUpManager popUp, bool withReward)
    {
        GameObject panel = Obj("PopUp");
        if (withReward)
        {
            Label("TitleText", panel);
            Label("CoinText", panel, "+" + GlobalSettings.QUIZ_REWARD);
            Picture("CoinImage", panel, "coin");
        }
        Label("Notification", panel);
        Btn("OKButton", panel, popUp.hidePopUp);
        GameObject confirmation = Obj("Confirmation", panel);
        Btn("NoButton", confirmation, popUp.hidePopUp);
        return confirmation;
    }

    private static void BadgePopUp(RewardManager reward)
    {
        GameObject panel = Obj("BadgePopUp");
        Picture("NewBadgeImage", panel);
        Label("NewBadgeText", panel);
        Btn("BadgeOKButton", panel, reward.closeBadgePopUp);
    }

    private static GameObject InventoryButton(string kind, bool withQuantity)
    {
        GameObject button = Obj(kind + "Button", null, false);
        button.AddComponent<Button>();
        Picture(button);
        button.AddComponent<DetailViewer>();
        Picture(kind + "Border", button, "border");
        Picture(kind + "Selected", button, "selected border");
        if (withQuantity)
            Label("ItemQuantity", button);
        return button;
    }

    private static void Fighter<T>(string name, GameObject parent, params string[] controllers) where T : Character, new()
    {
        GameObject fighter = Obj(name, parent);
        fighter.AddComponent<Animator>();
        fighter.AddComponent<SpriteRenderer>();
        fighter.AddComponent<T>().controller = controllers.Select(c => new RuntimeAnimatorController { name = c }).ToArray();
    }

    private static void Bar(string name, GameObject parent)
    {
        GameObject bar = Obj(name, parent);
        HealthBar health = bar.AddComponent<HealthBar>();
        health.slider = bar.AddComponent<Slider>();
        health.fill = Picture(name + "Fill", bar, "bar fill");
        health.gradient = new Gradient { colorKeys = new[] { new Color(1, 0, 0), new Color(1, 1, 0), new Color(0, 1, 0) } };
    }

    //an object of the scene, or a prefab when inScene is false
    private static GameObject Obj(string name, GameObject parent = null, bool inScene = true)
    {
        var gameObject = new GameObject(name);
        if (parent != null)
            gameObject.transform.parent = parent.transform;
        else if (inScene)
            Engine.Roots.Add(gameObject);
        return gameObject;
    }

    private static Text Label(string name, GameObject parent, string text = "")
    {
        Text label = Obj(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    private static void Labels(GameObject parent, params string[] names)
    {
        foreach (string name in names)
        {
            Label(name, parent);
        }
    }

    private static void Fields(GameObject parent, params string[] names)
    {
        foreach (string name in names)
        {
            Obj(name, parent).AddComponent<InputField>();
        }
    }

    private static Image Picture(string name, GameObject parent, string sprite = null) => Picture(Obj(name, parent), sprite);

    private static Image Picture(GameObject gameObject, string sprite = null)
    {
        Image image = gameObject.AddComponent<Image>();
        image.sprite = sprite == null ? null : new Sprite { name = sprite };
        return image;
    }

    private static Sprite[] Arts(string[] names, string suffix) => names.Select(n => new Sprite { name = n + suffix }).ToArray();

    private static Button Btn(string name, GameObject parent, params UnityAction[] calls)
    {
        Button button = Obj(name, parent).AddComponent<Button>();
        foreach (UnityAction call in calls)
        {
            button.onClick.AddListener(call);
        }
        return button;
    }
}
