/*
 * Counts a time value down each frame while running and writes it as MM:SS into the Text on the
 * object named Timer. When the value reaches zero, it is clamped to 0 and the timer stops.
 * ToeflManager treats the stop as time running out. TimeRemaining and TimerIsRunning let
 * ToeflManager set the limit and stop the count.
 */
using UnityEngine;
using UnityEngine.UI;

public class Timer : MonoBehaviour
{
    private float timeRemaining;

    private bool timerIsRunning;

    private Text timeText;

    private static Timer instance;
    
    public bool TimerIsRunning
    {
        get => timerIsRunning;
        set => timerIsRunning = value;
    }

    public float TimeRemaining
    {
        get => timeRemaining;
        set => timeRemaining = value;
    }
    
    void Start()
    {
        if (instance == null)
        {
            timeText = GameObject.Find("Timer").GetComponent<Text>();
            instance = this;
            timerIsRunning = true;
        }
    }

    void Update()
    {
        if (timerIsRunning)
        {
            if (timeRemaining > 0)
            {
                timeRemaining -= Time.deltaTime;
                displayTime(timeRemaining);
            }
            else
            {
                timeRemaining = 0;
                timerIsRunning = false;
            }
        }
    }

    void displayTime(float timeToDisplay)
    {
        // Adding one second makes the display round up. For example, 59.3 becomes 60.3 and shows
        // as 01:00, while 0.4 shows as 00:01.
        timeToDisplay += 1;

        float minutes = Mathf.FloorToInt(timeToDisplay / 60);
        float seconds = Mathf.FloorToInt(timeToDisplay % 60);

        timeText.text = string.Format("{0:00}:{1:00}", minutes, seconds);
    }

    public static Timer getInstance()
    {
        return instance;
    }
}
