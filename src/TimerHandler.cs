/*
 * Drives a countdown or count-up shown in Text_Timer. Each frame, Update moves TimeInSec in the
 * direction of m_TimeType while TimerCanRun is set and TimeInSec is above zero. It splits the
 * value into minutes, seconds and a two-digit fraction, and Update_TimeText formats them by
 * m_TimeFormat. When the timer stops, TimerCanRun is cleared once and later frames do nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimerHandler : MonoBehaviour {
    public static TimerHandler _instance;
    public Text Text_Timer;
    public float TimeInSec;
    public float mf_ElapsedTime;
    public enum e_TimeType {Increment, Decrement };
    public enum e_TimeFormat { SS, SS_MS, MM_SS, MM_SS_MS, Auto };
    public e_TimeType m_TimeType;
    public e_TimeFormat m_TimeFormat;
    int min, Sec, MilliSec;
    public bool TimerCanRun;
    // Use this for initialization
    void Awake () {
        _instance = this;
    }

    void Start () {
	
    }
	
    void Update () {

        if (m_TimeType == e_TimeType.Decrement)
        {
            TimerDec();
        }
        if (m_TimeType == e_TimeType.Increment)
        {
            TimerInc();
        }
    }
    

    public void TimerInc()
    {
        // Counting up also needs TimeInSec above zero, so an incrementing timer must start from a
        // positive value.
        if (TimeInSec > 0 && TimerCanRun)
        {
            TimeInSec += Time.deltaTime;
            // Values round up. At 65.25 s the ceiling 66 gives min 1 and Sec 6, and 65250 % 100
            // gives MilliSec 50, the last two digits of the millisecond count.
            min = Mathf.CeilToInt(TimeInSec) / 60;
            Sec = Mathf.CeilToInt(TimeInSec) % 60;
            MilliSec = Mathf.CeilToInt(TimeInSec * 1000) % 100;
            Update_TimeText();
        }
        else
        {
            if (TimerCanRun)
            {
                TimerCanRun = false;
                Debug.Log("---- Call Revive");
            }
        }
    }
    public void TimerDec()
    {
        // When TimeInSec reaches zero or below, the flag is cleared on that first frame only; the
        // text keeps its last value.
        if (TimeInSec > 0 && TimerCanRun)
        {
            TimeInSec -= Time.deltaTime;
            min = Mathf.CeilToInt(TimeInSec) / 60;
            Sec = Mathf.CeilToInt(TimeInSec) % 60;
            MilliSec = Mathf.CeilToInt(TimeInSec * 1000) % 100;
            Update_TimeText();
        }
        else
        {
            if (TimerCanRun)
            {
                TimerCanRun = false;
            }
        }
    }

    void Update_TimeText()
    {
        if (m_TimeFormat == e_TimeFormat.SS)
        {
            Text_Timer.text = string.Empty + Sec.ToString("00") + "";
        }
        else if (m_TimeFormat == e_TimeFormat.SS_MS)
        {
            Text_Timer.text = string.Empty + Sec.ToString("00") + ":" + MilliSec.ToString("0") + "s";
        }
        else if (m_TimeFormat == e_TimeFormat.MM_SS)
        {
            Text_Timer.text = string.Empty + min.ToString("00") + ":" + Sec.ToString("00") + "";
        }
        else if (m_TimeFormat == e_TimeFormat.MM_SS_MS)
        {
            Text_Timer.text = string.Empty + min.ToString("00") + ":" + Sec.ToString("00") + ":" + MilliSec.ToString("0") + "s";
        }
        else
        if (m_TimeFormat == e_TimeFormat.Auto)
        {
            // Because of rounding up, Auto drops the minutes field only while the rounded seconds
            // are below 60.
            if (min <= 0)
            {
                Text_Timer.text = string.Empty + Sec.ToString("00") + ":" + MilliSec.ToString("0") + "s";
            }
            else
            {
                Text_Timer.text = string.Empty + min.ToString("00") + ":" + Sec.ToString("00") + ":" + MilliSec.ToString("0") + "s";
            }

        }
    }
}
