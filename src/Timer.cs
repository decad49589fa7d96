/*
 * A countdown text whose parent panel opens on Fridays and Sundays. Update shows the time left
 * until the end of Saturday or Sunday, respectively, as hh:mm:ss. Closing through ShowPanel stores
 * a day count that Start uses to keep the panel hidden, and the Time and TotalTime setters write
 * to PlayerPrefs on every assignment.
 */
using UnityEngine;
using UnityEngine.UI;

using DG.Tweening;
using System;



public class Timer : MonoBehaviour
{
    private float NowTime;
    private int hour;
    private int minute;
    private int second;
    public Text ShowTime;
    private float RemainingTime;
    private int time;
    public int Time
    {
        get { return time; }
        set { time = value; PlayerPrefs.SetInt("time", time); }
    }
    private float totalTime;
    int dd;
    public float TotalTime
    {
        get { return totalTime; }
        set { totalTime = value; PlayerPrefs.SetFloat("totalTime", totalTime); }
    }
    private void Awake()
    {
        time = PlayerPrefs.GetInt("time");
    }
    void Start()
    {
        time = PlayerPrefs.GetInt("time");
        //默认不开灯
        transform.parent.gameObject.SetActive(false);
        if (System.DateTime.Now.DayOfWeek == System.DayOfWeek.Friday)
        {
            transform.parent.gameObject.SetActive(true);
        }
        ShowTime = GetComponent<Text>();
        // The setter saves 172800 (two days in seconds) and the next read gets the same value
        // back, so Friday counts down to the end of Saturday; Sunday then overrides it with 86400,
        // one day.
        TotalTime = 172800;
        totalTime = PlayerPrefs.GetFloat("totalTime");
        if (System.DateTime.Now.DayOfWeek == System.DayOfWeek.Sunday)
        {
            transform.parent.gameObject.SetActive(true);
            TotalTime = 86400;
        }
        // Time holds the day (counted from 0001-01-01) after the panel was closed, so the panel
        // stays hidden for the rest of that day, also across the end of a year.
        if ((System.DateTime.Now - System.DateTime.MinValue).Days > time)
        {

        }
        else
        {
            transform.parent.gameObject.SetActive(false);
        }
        // dd is never assigned in this class and stays 0; Random.Range(0, 9) returns 0 to 8, so
        // the countdown text hides itself with a chance of one in nine.
        if (dd == UnityEngine.Random.Range(0, 9))
        {
            gameObject.SetActive(false);
        }
    }
    private void Update()
    {
        // Seconds since local midnight: Friday 18:30:00 gives 66600, leaving 172800 - 66600 =
        // 106200 seconds, shown as 29:30:00, so hours can exceed 24.
        NowTime = System.DateTime.Now.Hour * 3600 + System.DateTime.Now.Minute * 60 + System.DateTime.Now.Second;
        RemainingTime = totalTime - NowTime;
        second = (int)RemainingTime;
        hour = 0;
        minute = 0;
        if (second >= 60)
        {
            minute = second / 60;
            second = second % 60;
        }

        if (minute >= 60)
        {
            hour = minute / 60;
            minute = minute % 60;
        }
 
        System.TimeSpan t = new System.TimeSpan(0, 0, second);
        ShowTime.text = hour.ToString("00") + ":"+minute.ToString("00") + ":" + second.ToString("00");
    }
    public void ShowPanel(bool isTrue)
    {
        if (isTrue == true)
        {
            AnimTool.instance.ScaleOpen(gameObject, 0f);
            AnimTool.instance.MoveOpen(transform.parent.gameObject, Vector3.left * 0, Vector3.zero, Ease.Flash);
        }
        else
        {
            AnimTool.instance.MoveClose(transform.parent.gameObject, Vector3.left * 0, 0);
            // Stores the day count plus one, which Start compares against the current day count on
            // later runs.
            Time = (System.DateTime.Now - System.DateTime.MinValue).Days + 1;
        }
    }
}
