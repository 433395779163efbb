using UnityEngine;
using System.IO;
using UnityEngine.UI;
using System;

public class LessonLoader : MonoBehaviour
{
    //Date: 29-07-2020
    //Task: load lessons

    //show lesson
    public void showLesson()
    {
        //"read" lesson's data, so we know how many lessons the developers input, and which lessons to load
        String[] lesson = File.ReadAllLines(@"C:/loads/english/LESSONS.txt");

        for (int j = 1; j <= lesson.Length; j++)
        {
            if (name == "Lesson" + j)
            {
                //load lesson
                byte[] fileData = File.ReadAllBytes(@"C:/loads/english/Materi" + j + ".png");
                Texture2D lessonTexture = new Texture2D(2,2);

                if (lessonTexture.LoadImage(fileData))
                {
                    //note: using lesson panel here instead of panel image, so the lessonTexture can be shown properly
                    GameObject.Find("LessonPanel").GetComponent<RawImage>().texture = lessonTexture;
                }
            }
        }
    }
}
