/*
 * Each frame formats the day time, read as fractional hours, as HH:MM; for example, 13.75 becomes
 * 13:45.
 */
using Common;
using UnityEngine;
using UnityEngine.UI;

public class GameTimeUI : MonoBehaviour
{
    public Text myTimeText;

    private void Update()
    {
        float time = GameTimeManager.Instance.GetDayTime();
        int hour = (int)time;
        int minute = (int)((time - hour) * 60);
        myTimeText.text = string.Format("{0:D2}:{1:D2}", hour, minute);
    }
}
