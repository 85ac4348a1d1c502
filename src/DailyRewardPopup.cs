using UnityEngine;
using UnityEngine.UI;

public class DailyRewardPopup : PopupBase {
    public DayRewardItem[] days;

    public Text revardCoins;

    public override void Show() {
        base.Show();
        InitContent();
    }

    public void CollectCoinsReward() {
        if (IsInvoking("Hide")) return;
        Model.instance.AddCoins(Model.instance.dailyreward[Mathf.Min(Model.instance.DaysAmount - 1, 4)]); //добавляем монетки игроку
        Model.instance.AddCoinsFlight(days[0].transform);
        Invoke("Hide", 1f);
    }

    void InitContent() {        //отображаем сумму призовых монет в кнопке
        print("DaysAmount " + Model.instance.DaysAmount);
        int j = 0;
        foreach (DayRewardItem dri in days) {
            bool isPrize = Model.instance.DaysAmount - 1 + j == 4;
            bool isToday = j == 0;
            if (!isPrize) {
                dri.activePart.SetActive(isToday);      //активная подпись, если сегодня
                dri.noactivePart.SetActive(!isToday);   //неактивная подпись, если не сегодня
                dri.prizePart.SetActive(false);      //подпись для коробки с за призом - спрятана
            } else {
                dri.activePart.SetActive(false);        //активная подпись спрятана
                dri.noactivePart.SetActive(false);      //неактивная подпись спрятана
                dri.prizePart.SetActive(true);       //подпись для коробки с за призом - показана
            }

            int reward = Model.instance.dailyreward[Mathf.Min(Model.instance.DaysAmount - 1 + j, 4)];

            dri.SetReward(reward.ToString());

            string s = "DAY ";

            if (Application.systemLanguage == SystemLanguage.Portuguese ||
                Application.systemLanguage == SystemLanguage.Spanish) {
                s = "DÍA ";
            }

            dri.SetDay(s + (Model.instance.DaysAmount + j).ToString());

            j++;
        }


        revardCoins.text = Model.instance.dailyreward[Mathf.Min(Model.instance.DaysAmount - 1, 4)].ToString();
    }
}
