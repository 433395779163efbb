using UnityEngine;

public class GlobalSettings
{
    //FILE DENGAN FORMAT <nim>,<hash password>
    public const string SAVE_FILE = "7361766573/5361766544617461.txt";

    //FILE DENGAN FORMAT <nim>,<name>,<level>,<avatar>,<selected badges>
    public const string PLAYER_DATA = "7361766573/506c6179657244617461.txt";

    //FILE DENGAN FORMAT <nim>,<pembelian badge terakhir>
    public const string PLAYER_BADGE = "7361766573/506c617965724261646765.txt";

    //FILE DENGAN FORMAT < nim >,<1 item 0 ga punya 1 punya>,<2 item>,n
    public const string PLAYER_INVENTORY = "7361766573/506c61796572496e76656e746f7279.txt";

    //FILE DENGAN FORMAT <nim>,<Lesson>,<Exam>,<Quiz>
    public const string PLAYER_PROGRESS = "7361766573/506c6179657250726f6772657373.txt";

    //FILE DENGAN FORMAT <nim>,<Exp>,<Coin>
    public const string PLAYER_EXP_COIN = "7361766573/506c61796572457870436f696e.txt";

    //FILE DENGAN FORMAT <nim>
    public const string LOGIN_SESSION = "7361766573/4c6f67696e53657373696f6e.txt";

    //DATA PRODUK TEST
    public const string EXAM_FOLDER = "C:/loads/english/TOEFL/";
    public const string QUIZ_FILE = "C:/loads/english/POPQUIZ.txt";
    public const string LESSONS = "C:/loads/english/LESSONS.txt";
    public const string BADGE_FILE = "C:/loads/features/Badges.txt";
    public const string SHOP_ITEMS = "C:/loads/features/Shop.txt";
    public const string LESSON_IMAGE_FILE = "C:/loads/english/Materi";

    //FORMAT TEXT 
    public const string PACKAGE_FORMAT = ".txt";
    public const string IMAGE_FORMAT = ".png";
    public const string AUDIO_FORMAT = ".wav";

    //INPUT FIELD REGISTER
    public const string NAME_FIELD = "NameField";
    public const string PASSWORD_FIELD = "PasswordField";
    public const string NEW_PASSWORD_FIELD = "NewPasswordField";
    public const string OLD_PASSWORD_FIELD = "OldPasswordField";
    public const string REPEAT_PASS_FIELD = "RepeatField";
    public const string NIM_FIELD = "NimField";

    //POPQUIZ
    public const string QUESTION_TEXT = "Question";
    public const string ANSWER_KEYWORD = " benar";
    public const string AUDIO_KEYWORD = " suara";

    public const int QUIZ_REWARD = 10;

    //REWARD TOEFL
    public const int TOEFL_COIN = 50;
    public const int TOEFL_EXP = 30;

    public const int ANSWER_COIN = 2;
    public const int ANSWER_EXP = 1;

    //TOEFL NEW
    public const int TIME_LIMIT = 900;
    public const int NUMBER_LIMIT = 24;

    //SCENE PATHS
    public const string LESSONS_SCENE = "Lessons";
    public const string TOEFL_SCENE = "Toefl";
    public const string PROGRESS_SCENE = "Progress";
    public const string INVENTORY_SCENE = "Inventory";
    public const string SHOP_SCENE = "Shop";
    public const string MAIN_MENU_SCENE = "MainMenu";
    public const string DASHBOARD_SCENE = "Dashboard";
}
