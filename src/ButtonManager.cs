/*
 * Links the quiz's option and question-number buttons to ToeflManager. A clicked button's child
 * Text is either saved as the answer or parsed as a one-based question number to load. After a
 * question loads, the four option buttons and the attack button are disabled when that question's
 * answer is locked. Otherwise they are re-enabled, and the option matching the saved answer is
 * selected. Start caches the five buttons by scene name and publishes the static instance, so
 * getInstance returns null until some copy has started.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonManager : MonoBehaviour
{
    private string packageName;
    string content;
    private static ButtonManager instance;
    Button aButton;
    Button bButton;
    Button cButton;
    Button dButton;
    Button attackButton;

    public string Content{
        get{return content;}
        set{content = value;}
    }

    void Start(){
        instance = this;
        aButton = GameObject.Find("AButton").GetComponent<Button>();
        bButton = GameObject.Find("BButton").GetComponent<Button>();
        cButton = GameObject.Find("CButton").GetComponent<Button>();
        dButton = GameObject.Find("DButton").GetComponent<Button>();
        attackButton = GameObject.Find("AttackButton").GetComponent<Button>();
    }

    public void checkOption(){
        // The button's own label becomes the saved answer, so option labels must match exactly the
        // strings ToeflManager compares against.
        content = GetComponentInChildren<Text>().text;
        ToeflManager.getInstance().saveAnswer(content);
    }

    public void loadNumber(){
        content = GetComponentInChildren<Text>().text;
        // The label is one-based: a button showing "3" loads index 2. A non-numeric label makes
        // int.Parse throw before anything changes.
        ToeflManager.getInstance().loadQuestion(int.Parse(content) - 1);
        ToeflManager.getInstance().QuestionNumber = int.Parse(content) - 1;
        ToeflManager.getInstance().hideQuestionList();
        // This reads the QuestionNumber set just above, so these steps must keep their order.
        if(ToeflManager.getInstance().AnswerIsLocked[ToeflManager.getInstance().QuestionNumber]){
            buttonDisabler();
        }else{
            buttonEnabler();
            buttonHighlighter();
        }
    }

    public void buttonHighlighter(){
        // With no saved answer for the current question, no option gets selected.
        if(ToeflManager.getInstance().AnsweredQuestions[ToeflManager.getInstance().QuestionNumber] == null)
            return;

        // The saved answer is compared with each option label in turn. Only the first equal label
        // is selected, and none is when nothing matches.
        if(ToeflManager.getInstance().AnsweredQuestions[ToeflManager.getInstance().QuestionNumber] == aButton.GetComponentInChildren<Text>().text)
            aButton.Select();
        else if(ToeflManager.getInstance().AnsweredQuestions[ToeflManager.getInstance().QuestionNumber] == bButton.GetComponentInChildren<Text>().text)
            bButton.Select();
        else if(ToeflManager.getInstance().AnsweredQuestions[ToeflManager.getInstance().QuestionNumber] == cButton.GetComponentInChildren<Text>().text)
            cButton.Select();
        else if(ToeflManager.getInstance().AnsweredQuestions[ToeflManager.getInstance().QuestionNumber] == dButton.GetComponentInChildren<Text>().text)
            dButton.Select();
    }

    public void buttonEnabler(){
        aButton.interactable = true;
        bButton.interactable = true;
        cButton.interactable = true;
        dButton.interactable = true;
        attackButton.interactable = true;
    }

    public void buttonDisabler(){
        aButton.interactable = false;
        bButton.interactable = false;
        cButton.interactable = false;
        dButton.interactable = false;
        attackButton.interactable = false;
    }

    public static ButtonManager getInstance(){
        return instance;
    }
}
