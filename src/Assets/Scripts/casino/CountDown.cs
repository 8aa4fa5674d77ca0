using System;
using UnityEngine;
using UnityEngine.UI;

// Seconds left shown on the table (auto start, Ba cây bets); onStopCountDown runs when it stops
public class CountDown : MonoBehaviour
{
    public Text textCountDown;
    public Action onStopCountDown;
    private float timeLeft;

    void Update()
    {
        timeLeft -= Time.deltaTime;
        if (timeLeft <= 0)
        {
            StopCountDown();
            return;
        }
        textCountDown.text = Math.Ceiling(timeLeft).ToString();
    }

    public void StartCountDown(int time)
    {
        timeLeft = time;
        textCountDown.text = time.ToString();
        gameObject.SetActive(true);
    }

    public void StopCountDown()
    {
        timeLeft = 0;
        gameObject.SetActive(false);
        if (onStopCountDown != null) onStopCountDown();
    }
}
