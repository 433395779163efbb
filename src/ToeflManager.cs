/*
 * Runs one multiple-choice quiz battle. Start hides the question buttons, the timer and the score
 * panel, and gives the timer a placeholder time. initializeBattle then loads a random package file
 * for PreTestManager's SelectedMode, parses it into questions, answers and keys, sizes the
 * per-question arrays and starts the real countdown. Navigation and saveAnswer fill
 * answeredQuestions, and checkCorrectness grades and locks one question. Update calls submit once
 * the timer stops or every question is locked. submit regrades everything from scratch, applies
 * rewards and item boosts, shows the result and writes progress back to the save files.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class ToeflManager : MonoBehaviour
{
    /// <summary>
    /// questions has one entry per question. answers has four per question in file order, so
    /// question n's options sit at 4n to 4n+3. keys holds the marked option texts in file order.
    /// </summary>
    List<string> questions, answers, keys;
    string[] answeredQuestions;
    bool[] answerIsLocked, isPlayed;

    float score;

    /// <summary>
    /// numOfQuestionIndex is the last valid question index, which is the question count minus one.
    /// package is the number of the loaded file and also prefixes the audio file names.
    /// </summary>
    int numOfQuestionIndex, questionNumber, package, listeningNumber;

    private static ToeflManager instance;

    public int QuestionNumber
    {
        get => questionNumber;
        set => questionNumber = value;
    }

    public int NumOfQuestionIndex
    {
        get => numOfQuestionIndex;
    }

    public string[] AnsweredQuestions
    {
        get => answeredQuestions;
    }

    public bool[] AnswerIsLocked
    {
        get => answerIsLocked;
    }

    public AudioSource listeningQuestions;

    private bool isSubmitted, isStarted;

    void Start()
    {
        // Only the first instance hides the Button objects. The remaining steps reset state on
        // every Start, and the timer gets a placeholder of 86400 seconds until initializeBattle
        // sets TIME_LIMIT.
        if (instance == null)
        {
            instance = this;

            for (int i = 1; i <= GlobalSettings.NUMBER_LIMIT; i++)
            {
                GameObject.Find("Button" + i).transform.localScale = new Vector3(0, 0, 0);
            }
        }

        GameObject.Find("Managers").GetComponent<LevelManager>().initiate();

        GameObject.Find("Timer").transform.localScale = new Vector3(0, 0, 0);
        Timer.getInstance().TimeRemaining = 86400;
        Timer.getInstance().TimerIsRunning = true;

        hideQuestionList();

        GameObject.Find("ScorePanel").transform.localScale = new Vector3(0, 0, 0);

        score = 0;
        questionNumber = 0;

        questions = new List<string>();
        answers = new List<string>();
        keys = new List<string>();
    }

    public void initializeBattle()
    {
        GameObject.Find("Timer").transform.localScale = new Vector3(1, 1, 1);

        string selectedMode = PreTestManager.getInstance().SelectedMode;
        var directory = new DirectoryInfo(@"C:/loads/english/TOEFL/" + selectedMode + "/");

        // With ints, Random.Range excludes its upper bound, so fileCount + 1 lets package take any
        // value from 1 to fileCount. With three files, for example, package is 1, 2 or 3.
        var fileCount = PreTestManager.getInstance().countFiles(directory);

        package = UnityEngine.Random.Range(1, fileCount + 1);
        string[] lines = File.ReadAllLines(@"C:/loads/english/TOEFL/" + selectedMode + "/" + package + ".txt");

        listeningNumber = 0;
        
        // Each question takes five lines: the question, then options A to D. A question line
        // containing AUDIO_KEYWORD loses its last space-separated word and adds one to
        // listeningNumber. The file must hold a multiple of five lines, because lines[i + 4] is
        // read unconditionally.
        for (int i = 0; i < lines.Length; i+=5)
        {
            if (lines[i].Contains(GlobalSettings.AUDIO_KEYWORD))
            {
                lines[i] = lines[i].Substring(0, lines[i].LastIndexOf(" "));
                listeningNumber++;
            }
            questions.Add(lines[i]);
            answers.Add(lines[i + 1]);
            answers.Add(lines[i + 2]);
            answers.Add(lines[i + 3]);
            answers.Add(lines[i + 4]);
        }
        
        // isPlayed covers only the first listeningNumber indexes, which are the ones loadQuestion
        // shows the listening section for.
        isPlayed = new bool[listeningNumber];
        
        answeredQuestions = new string[questions.Count];
        answerIsLocked = new bool[questions.Count];

        numOfQuestionIndex = questions.Count - 1;

        Timer.getInstance().TimeRemaining = GlobalSettings.TIME_LIMIT;

        GameObject.Find("EnemyHP").GetComponent<HealthBar>().SetMaxHealth(questions.Count);
        GameObject.Find("PlayerHP").GetComponent<HealthBar>().SetMaxHealth(questions.Count);

        GameObject.Find("LevelPopUp").transform.localScale = new Vector3(0, 0, 0);

        // Buttons Button1 to ButtonN are shown again for N questions. Buttons beyond N stay hidden
        // from Start.
        for (int i = 0; i < questions.Count; i++)
        {
            answerIsLocked[i] = false;
            answeredQuestions[i] = "";
            GameObject.Find("Button" + (i + 1)).transform.localScale = new Vector3(1, 1, 1);
        }

        // Keys are extracted before the first loadQuestion, so the options are displayed with
        // their marker word already removed.
        getAnswerKey(answers);

        loadQuestion(questionNumber);

        // isStarted is set last, so Update checks neither the locks nor the timer before the
        // arrays exist.
        isStarted = true;
    }
    
    public void playAudio()
    {
        if (!isPlayed[questionNumber])
        {
            StartCoroutine(loadAudio());
        }
    }
    
    IEnumerator loadAudio()
    {
        string basePath = "file://C:/Users/audio/";
        string selectedMode = PreTestManager.getInstance().SelectedMode;
        // The question index is captured before the download wait, so moving to another question
        // meanwhile still marks the question that asked for the audio.
        int playedNumber = questionNumber;
        // The name is the package, a dash and the one-based question number. Package 2 at index 0,
        // for example, loads 2-1.wav from the mode's folder.
        WWW url = new WWW(basePath + selectedMode + "/" + package + "-" + (playedNumber + 1) + ".wav");
        
        // Yielding the WWW object suspends the coroutine until the download has finished.
        yield return url;

        listeningQuestions.clip = url.GetAudioClip(false, true);
        listeningQuestions.Play();
        isPlayed[playedNumber] = true;
    }

    public void showQuestionList()
    {
        GameObject.Find("QuestionList").transform.localScale = new Vector3(1, 1, 1);
    }

    public void hideQuestionList()
    {
        GameObject.Find("QuestionList").transform.localScale = new Vector3(0, 0, 0);
    }

    /// <summary>
    /// Each option containing ANSWER_KEYWORD loses its last word in place and is added to keys.
    /// keys[n] lines up with question n only when every question has exactly one marked option.
    /// </summary>
    void getAnswerKey(List<string> answers)
    {
        for (int i = 0; i < answers.Count; i++)
        {
            if (answers[i].Contains(GlobalSettings.ANSWER_KEYWORD))
            {
                answers[i] = answers[i].Substring(0, answers[i].LastIndexOf(" "));
                keys.Add(answers[i]);
            }
        }
    }

    public void loadQuestion(int questionNumber)
    {
        // The listening section appears only for indexes below listeningNumber, which relies on
        // the audio questions coming first in the package file.
        if(questionNumber >= 0 && questionNumber <= listeningNumber - 1)
        {
            GameObject.Find("ListeningSection").transform.localScale = new Vector3(1, 1, 1);
        }
        else
        {
            GameObject.Find("ListeningSection").transform.localScale = new Vector3(0, 0, 0);
        }

        Enemy.getInstance().changeEnemyAvatar(questionNumber, PreTestManager.getInstance().SelectedMode);
        
        GameObject.Find("Question").GetComponent<Text>().text = questions[questionNumber];

        // Options start at 4 × questionNumber, so question 2 uses answers[8] to answers[11].
        GameObject.Find("AButton").GetComponentInChildren<Text>().text = answers[4 * questionNumber];
        GameObject.Find("BButton").GetComponentInChildren<Text>().text = answers[4 * questionNumber + 1];
        GameObject.Find("CButton").GetComponentInChildren<Text>().text = answers[4 * questionNumber + 2];
        GameObject.Find("DButton").GetComponentInChildren<Text>().text = answers[4 * questionNumber + 3];
    }

    /// <summary>
    /// Returns at the first unlocked question. submit runs only once every question is locked, and
    /// Update makes this check every frame.
    /// </summary>
    void checkAllLock()
    {
        for (int i = 0; i < questions.Count; i++)
        {
            if (!answerIsLocked[i])
                return;
        }
        submit();
    }

    public void retry()
    {
        SceneManager.LoadScene("Toefl");
    }

    public void backToDashboard()
    {
        SceneManager.LoadScene("Dashboard");
    }

    public void showAnswers()
    {
        GameObject.Find("QuestionList").transform.localScale = new Vector3(1, 1, 1);
        GameObject.Find("ScorePanel").SetActive(false);
    }

    /// <summary>
    /// Wraps from the last index back to 0. After reloading, the option buttons are enabled and
    /// highlighted only if that question is not yet locked.
    /// </summary>
    public void nextQuestion()
    {
        if (questionNumber == numOfQuestionIndex)
        {
            questionNumber = 0;
        }
        else
        {
            questionNumber++;
        }
        
        loadQuestion(questionNumber);
        if (answerIsLocked[questionNumber])
        {
            ButtonManager.getInstance().buttonDisabler();
        }
        else
        {
            ButtonManager.getInstance().buttonEnabler();
            ButtonManager.getInstance().buttonHighlighter();
        }
    }

    /// <summary>
    /// Mirrors nextQuestion: index 0 wraps to numOfQuestionIndex.
    /// </summary>
    public void previousQuestion()
    {
        if (questionNumber == 0)
        {
            questionNumber = numOfQuestionIndex;
        }
        else
        {
            questionNumber--;
        }
        
        loadQuestion(questionNumber);
        if (answerIsLocked[questionNumber])
        {
            ButtonManager.getInstance().buttonDisabler();
        }
        else
        {
            ButtonManager.getInstance().buttonEnabler();
            ButtonManager.getInstance().buttonHighlighter();
        }
    }

    public void saveAnswer(string answer)
    {
        answeredQuestions[questionNumber] = answer;
        // Yellow marks a saved but ungraded answer. checkCorrectness later recolors the button
        // green or red.
        GameObject.Find("Button" + (questionNumber + 1)).GetComponent<Image>().color = new Color(1, 1, 0, 0.75f);
    }

    public void confirmExit()
    {
        // While the timer runs, leaving needs confirmation. The shared pop-up shows only
        // YesCloseButton here, and confirmSubmit shows only YesSubmitButton.
        if (Timer.getInstance().TimerIsRunning)
        {
            PopUpManager.getInstance().showPopUp("Your current progress will be gone and your used items won't be refunded.\nAre you sure you want to go back to dashboard?", true);
            GameObject.Find("YesCloseButton").transform.localScale = new Vector3(1, 1, 1);
            GameObject.Find("YesSubmitButton").transform.localScale = new Vector3(0, 0, 0);
        }
        else
        {
            backToDashboard();
        }
    }

    public void confirmSubmit()
    {
        PopUpManager.getInstance().showPopUp("All your answers will be locked and can no longer be changed.\nAre you sure you want to submit?", true);
        GameObject.Find("YesCloseButton").transform.localScale = new Vector3(0, 0, 0);
        GameObject.Find("YesSubmitButton").transform.localScale = new Vector3(1, 1, 1);
    }

    public void checkCorrectness()
    {
        answerIsLocked[questionNumber] = true;

        if (answeredQuestions[questionNumber] == keys[questionNumber])
        {
            // Each correct answer adds an equal share of 100. With 4 questions that share is 25,
            // so 3 correct answers give 75.
            score += 100f / (numOfQuestionIndex + 1f);
            RewardManager.getInstance().Coin += GlobalSettings.ANSWER_COIN;
            RewardManager.getInstance().Exp += GlobalSettings.ANSWER_EXP;
            GameObject.Find("Button" + (questionNumber + 1)).GetComponent<Image>().color = new Color(0, 1, 0, 0.75f);
            Player.getInstance().attack();
            Enemy.getInstance().attacked();
        }
        else
        {
            GameObject.Find("Button" + (questionNumber + 1)).GetComponent<Image>().color = new Color(1, 0, 0, 0.75f);
            Enemy.getInstance().attack();
            Player.getInstance().attacked();
        }
        
        ButtonManager.getInstance().buttonDisabler();
    }

    public void submit()
    {
        // Stopping the timer and setting isSubmitted first keeps Update from calling submit again
        // on later frames.
        Timer.getInstance().TimerIsRunning = false;
        isSubmitted = true;

        // Score and rewards are zeroed because the loop below regrades every question, including
        // those already graded, so nothing is counted twice.
        score = 0;

        RewardManager.getInstance().Coin = 0;
        RewardManager.getInstance().Exp = 0;

        for (int i = 0; i < questions.Count; i++)
        {
            // Setting questionNumber to each index makes checkCorrectness grade and lock that
            // question. questionNumber is left at the last index afterwards.
            questionNumber = i;
            checkCorrectness();
        }
        // Rounding keeps the floors below from losing a point. Three correct answers out of three
        // sum to about 99.99999, which rounds to 100.
        score = (float)Math.Round(score, 2);

        GameObject.Find("ScorePanel").transform.localScale = new Vector3(1, 1, 1);
        GameObject.Find("ScoreText").GetComponent<Text>().text = Mathf.Floor(score) + "%";
        
        // Health follows the score. At 75% with 4 questions, the enemy is left with floor(0.25 ×
        // 4) = 1 and the player with floor(0.75 × 4) = 3.
        GameObject.Find("EnemyHP").GetComponent<HealthBar>().SetHealth(Mathf.FloorToInt((100 - score) / 100 * (numOfQuestionIndex + 1))); 
        GameObject.Find("PlayerHP").GetComponent<HealthBar>().SetHealth(Mathf.FloorToInt(score / 100 * (numOfQuestionIndex + 1)));

        // A score of 70 or more adds TOEFL_COIN and TOEFL_EXP before checkItemUsage runs, so an
        // item boost doubles these as well.
        if (score >= 70)
        {
            RewardManager.getInstance().Coin += GlobalSettings.TOEFL_COIN;
            RewardManager.getInstance().Exp += GlobalSettings.TOEFL_EXP;
            GameObject.Find("WinImage").transform.localScale = new Vector3(1, 1, 1);
            GameObject.Find("LoseImage").transform.localScale = new Vector3(0, 0, 0);

            SoundManager.getInstance().playPositiveSound();
        }
        else
        {
            GameObject.Find("LoseImage").transform.localScale = new Vector3(1, 1, 1);
            GameObject.Find("WinImage").transform.localScale = new Vector3(0, 0, 0);
            SoundManager.getInstance().playNegativeSound();
        }

        checkItemUsage();

        GameObject coinText = GameObject.Find("CoinText");
        GameObject expText = GameObject.Find("ExpText");
        
        coinText.GetComponent<Text>().text = "+" + RewardManager.getInstance().Coin;
        expText.GetComponent<Text>().text = "+" + RewardManager.getInstance().Exp;
        
        // Rewards are displayed and saved only after the boosts. Time used is TIME_LIMIT minus
        // what remains, so a limit of 600 with 150 left gives 450.
        RewardManager.getInstance().saveExpCoin(RewardManager.getInstance().Exp, RewardManager.getInstance().Coin);
        RewardManager.getInstance().giveFastBadge(Mathf.FloorToInt(score), Mathf.FloorToInt(GlobalSettings.TIME_LIMIT - Timer.getInstance().TimeRemaining));
        RewardManager.getInstance().givePerfectBadge(Mathf.FloorToInt(score));
        recordProgress(Mathf.FloorToInt(score), Mathf.FloorToInt(GlobalSettings.TIME_LIMIT - Timer.getInstance().TimeRemaining));
    }

    private void recordProgress(int score, int timeUsed)
    {
        List<string> data = new List<string>();
        // The whole file is read before the writer opens with append set to false, because opening
        // it that way empties the file.
        string[] progressFile = File.ReadAllLines(@"7361766573/506c6179657250726f6772657373.txt");
        string[] loginSession = File.ReadAllLines(@"7361766573/4c6f67696e53657373696f6e.txt");

        data.AddRange(loginSession[0].Split(','));

        using (StreamWriter newTask = new StreamWriter(@"7361766573/506c6179657250726f6772657373.txt", false))
        {
            for (int i = 0; i < progressFile.Length; i++)
            {
                if (progressFile[i].Split(',')[0] == data[0])
                {
                    // Only the matching player's line grows, for example by ",Warm Up,75,450".
                    // Every line is written back, and the badge checks see the row with this
                    // attempt included.
                    progressFile[i] += "," + PreTestManager.getInstance().SelectedMode + "," + score + "," + timeUsed;
                    RewardManager.getInstance().giveWarriorBadge(progressFile[i]);
                    RewardManager.getInstance().giveStraightBadge(progressFile[i]);
                }

                newTask.WriteLine(progressFile[i]);
            }
        }
    }
    
    private void checkItemUsage()
    {
        string[] loginSession = File.ReadAllLines(@"7361766573/4c6f67696e53657373696f6e.txt");
        List<string> data = new List<string>();
        
        // Each Shop.txt line that does not contain "Avatar" counts as one item. Session field i+1
        // is the flag for item i.
        string[] productsListFile = File.ReadAllLines(@"C:/loads/features/Shop.txt");
        int numOfProducts = 0;
        for (int i = 0; i < productsListFile.Length; i++)
        {
            if (!productsListFile[i].Contains("Avatar"))
                numOfProducts++;
        }
        data.AddRange(loginSession[0].Split(','));
        for (int i = 0; i < numOfProducts; i++)
        {
            // A "1" applies the item's effect once and resets the flag to "0". Only items 0 and 1
            // have effects, doubling Coin and Exp respectively.
            if (data[i+1] == "1")
            {
                switch (i)
                {
                    //Coin Boost
                    case 0:
                        RewardManager.getInstance().Coin *= 2;
                        break;
                    //EXP Boost
                    case 1:
                        RewardManager.getInstance().Exp *= 2;
                        break;
                    default:
                        break;
                }
                data[i + 1] = "0";
            }
        }
        // The session file is rewritten with its first three fields on line one and the first
        // field alone on line two, which keeps the cleared flags in fields two and three.
        using (StreamWriter newTask = new StreamWriter(@"7361766573/4c6f67696e53657373696f6e.txt", false))
        {
            newTask.WriteLine(data[0] + "," + data[1] + "," + data[2]);
            newTask.WriteLine(data[0]);
        }
    }

    void Update()
    {
        // Nothing happens until initializeBattle has run. After that, a stopped timer forces a
        // single submit, and otherwise the lock check may submit early.
        if (!isStarted)
            return;
        
        if (!Timer.getInstance().TimerIsRunning)
        {
            if (!isSubmitted)
            {
                submit();
            }
        }
        else
        {
            checkAllLock();
        }
    }

    public static ToeflManager getInstance()
    {
        return instance;
    }
}
