/*
 * One day tile of the daily reward strip; each setter writes the same text into several labels so
 * every copy matches, while DailyRewardPopup toggles the three parts.
 */
using UnityEngine;
using UnityEngine.UI;

public class DayRewardItem : MonoBehaviour {

    public GameObject activePart;
    public GameObject noactivePart;
    public GameObject prizePart;

    public Text cost1;
    public Text cost2;
    public Text day1;
    public Text day2;
    public Text day3;

    public void SetReward(string val) {
        cost1.text = cost2.text = val;
    }

    public void SetDay(string val) {
        day3.text = day2.text = day1.text = val;
    }
}
