using UnityEngine;
using System.IO;
using System;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LessonsManager : MonoBehaviour
{

    public GameObject lessonButton;
    public GameObject buttonPosition;

    // Start is called before the first frame update
    void Start()
    {
        //read how many lessons need to be shown in UI's list
        String[] fileLesson = File.ReadAllLines(@"C:/loads/english/LESSONS.txt");


        RectTransform content = GameObject.Find("Content").GetComponent<RectTransform>();

        //if number of lesson > 7, increase the content's height so it never runs out of bound

        if (fileLesson.Length > 7)
        {
            content.sizeDelta = new Vector2(content.sizeDelta.x, 300 + ((fileLesson.Length - 7) * 85));
        }

        //instatiate a lesson button, and show the lesson name list vertically
        for (int i = 1; i <= fileLesson.Length; i++)
        {
            GameObject lesson = Instantiate(lessonButton, buttonPosition.transform);
            lesson.name = "Lesson"+ i;

            lesson.transform.parent = GameObject.Find("Content").transform;
            lesson.transform.position = new Vector2(lesson.transform.position.x, -i * 100);

            lesson.GetComponentInChildren<Text>().text = fileLesson[i-1];
        }
    }

    //come back to dashboard
    public void backToDahsboard()
    {
        SceneManager.LoadScene("Dashboard");  
    }
}
