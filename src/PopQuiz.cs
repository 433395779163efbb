/*
 * Runs the pop quiz shown on the dashboard. In Start it sets up only if the quiz panel is already
 * at full scale, then picks a random five-line block from the quiz file, shows the question and
 * four options, and remembers the option tagged as correct. Answer buttons pass their text through
 * ButtonSelector.selectAnswer into PlayerAnswer, and submitAnswer compares it with the key. A
 * correct answer pays the coin reward, raises the quiz count in the progress file and checks for a
 * badge; a wrong one shows a miss.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class PopQuiz : MonoBehaviour
{
    private Button aButton;
    private Button bButton;
    private Button cButton;
    private Button dButton;

    private GameObject questionText;

    private string answerKey;
    private string playerAnswer;

    /// <summary>
    /// Set only when the quiz panel is visible at Start, so getInstance returns null otherwise.
    /// </summary>
    private static PopQuiz instance;

    public string PlayerAnswer
    {
        set => playerAnswer = value;
    }

    // Start is called before the first frame update
    void Start()
    {
        GameObject.Find("CoinText").transform.localScale = new Vector3(0, 0, 0);
        GameObject.Find("CoinImage").transform.localScale = new Vector3(0, 0, 0);

        Vector3 activeScale = new Vector3(1, 1, 1);

        if (GameObject.Find("PopQuizPanel").transform.localScale == activeScale)
        {
            instance = this;

            GameObject.Find("CoinText").transform.localScale = new Vector3(0, 0, 0);
            GameObject.Find("CoinImage").transform.localScale = new Vector3(0, 0, 0);

            //SET COMPONENTS
            questionText = GameObject.Find("Question");

            aButton = GameObject.Find("AButton").GetComponent<Button>();
            bButton = GameObject.Find("BButton").GetComponent<Button>();
            cButton = GameObject.Find("CButton").GetComponent<Button>();
            dButton = GameObject.Find("DButton").GetComponent<Button>();

            loadQuestion();
        }

    }

    //MENGAMBIL SOAL RANDOM
    private void loadQuestion()
    {
        string[] questions = File.ReadAllLines(GlobalSettings.QUIZ_FILE);

        // Each block is a question followed by four options, and the chosen start is a multiple of
        // 5. For example, 23 lines give Random.Range(0, 4) and starts 0, 5, 10 or 15, so a
        // trailing partial block is never picked.
        int textIndex = Random.Range(0, questions.Length / 5) * 5;

        questionText.GetComponent<Text>().text = questions[textIndex];
        //MENCARI JAWABAN BENAR SEBERAPAPUN POSISI DALAM POPQUIZ.TXT
        for (int i = 1; i <= 4; i++)
        {
            // The correct option ends with the answer keyword, and the text from its last space on
            // is cut off. The key and the button label then match, so "Paris benar" becomes
            // "Paris".
            if (questions[textIndex + i].Contains(GlobalSettings.ANSWER_KEYWORD))
            {
                answerKey = questions[textIndex + i].Substring(0, questions[textIndex + i].LastIndexOf(" "));
                questions[textIndex + i] = answerKey;
            }
        }

        aButton.GetComponentInChildren<Text>().text = questions[textIndex + 1];
        bButton.GetComponentInChildren<Text>().text = questions[textIndex + 2];
        cButton.GetComponentInChildren<Text>().text = questions[textIndex + 3];
        dButton.GetComponentInChildren<Text>().text = questions[textIndex + 4];
    }

    public void submitAnswer()
    {
        GameObject.Find("CoinText").transform.localScale = new Vector3(1, 1, 1);
        GameObject.Find("CoinImage").transform.localScale = new Vector3(1, 1, 1);

        //KALO JAWABAN BENAR
        if (playerAnswer == answerKey)
        {
            // The answer and key are compared as exact option text.
            PopUpManager.getInstance().showPopUp("That's correct!\nYou got " + GlobalSettings.QUIZ_REWARD + "G!", false);
            GameObject.Find("TitleText").GetComponent<Text>().text = "CONGRATS!";

            GameObject.Find("Managers").GetComponent<SoundManager>().playObtainSound();

            RewardManager.getInstance().saveExpCoin(0, GlobalSettings.QUIZ_REWARD);

            string[] progresses = File.ReadAllLines(GlobalSettings.PLAYER_PROGRESS);
            List<string> currentPlayerProgress = new List<string>();

            for (int i = 0; i < progresses.Length; i++)
            {
                if (progresses[i].Split(',')[0] == GameObject.Find("PlayerNim").GetComponent<Text>().text)
                {
                    currentPlayerProgress.AddRange(progresses[i].Split(','));
                }
            }

            //SAVE PROGRESS DAN CEK BADGE

            //ATUR DARI FILE PLAYER_PROGRESS YANG JUMLAH BADGE DIAMBIL
            //	0 - Lesson,	1 - Exam, 2 - Pop Quiz

            int quizIndex = int.Parse(currentPlayerProgress[2]);
            // Field 2 of the progress line is the quiz count. It is incremented and passed to
            // givePopBadge before the file is rewritten.
            quizIndex++;
            currentPlayerProgress[2] = quizIndex.ToString();
            RewardManager.getInstance().givePopBadge(quizIndex);

            using (StreamWriter writer = new StreamWriter(GlobalSettings.PLAYER_PROGRESS, false))
            {
                for (int i = 0; i < progresses.Length; i++)
                {
                    if (progresses[i].Split(',')[0] == GameObject.Find("PlayerNim").GetComponent<Text>().text)
                    {
                        // Only the logged-in player's line is rebuilt by joining the updated
                        // fields with commas; other lines are written back unchanged.
                        progresses[i] = "";
                        
                        for (int j = 0; j < currentPlayerProgress.Count; j++)
                        {
                            progresses[i] += currentPlayerProgress[j];
                            if (j != currentPlayerProgress.Count-1)
                            {
                                progresses[i] += ",";
                            }
                        }
                    }
                    writer.WriteLine(progresses[i]);
                }
            }

        }
        else
        {
            PopUpManager.getInstance().showPopUp("Well... you can try again next time...", false);
            GameObject.Find("TitleText").GetComponent<Text>().text = "INCORRECT";
            GameObject.Find("CoinText").GetComponent<Text>().text = "+0";
            GameObject.Find("Managers").GetComponent<SoundManager>().playNegativeSound();
        }
        // Both outcomes close all dashboard panels, leaving only the result popup.
        DashboardManager.getInstance().closePanels();
    }

    public static PopQuiz getInstance()
    {
        return instance;
    }
}
