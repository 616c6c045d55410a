/*
 * Offers one 300-coin ad reward per day, up to three per Monday-start week. Awake loads the saved
 * last claim time and clears the weekly count once a new week starts. OnEnable hides the offer
 * when it can't be claimed. AnZuoHuiDiao grants the coins after the ad.
 */
using System;
using UnityEngine;

public class PiFuGouMai : MonoBehaviour
{
    DateTime today;
    DateTime signData;

    public PiFuGouMai()
    {
    }
    private void Awake()
    {
        today = System.DateTime.Now.ToLocalTime();
        // A missing key falls back to DateTime.MinValue, which never matches today, so a first run
        // counts as unclaimed.
        signData = DateTime.Parse(PlayerPrefs.GetString("PuFuJieMianGG_QianDaoShiJian", DateTime.MinValue.ToString()));
        if (!NeedClean())
            PlayerPrefs.DeleteKey("PuFuJieMianGG_ChiShu");
    }
    void Update()
    {
       
    }
    private void OnEnable()
    {
        var t = GameObject.FindGameObjectWithTag("Musice").GetComponent<GuangGao_QuanJu>().GgType;
        var i = PlayerPrefs.GetInt("PuFuJieMianGG_ChiShu", 0);
        // Hidden if already claimed today, after three claims this week, or when GgType is neither
        // 2 nor 3.
        if (IsOneDay(today, signData) || i >= 3 || (t != 2 && t != 3))
            gameObject.SetActive(false);
    }
    public void GuangGao()
    {
        new GuangGaoTool().JiHuoGuangGao(true);
        new GuangGaoTool().TuShi("点击广告免费领取300金币");
    }
    public void AnZuoHuiDiao()
    {
        // Compares against the last claim time, kept in step with the one saved below.
        if (IsOneDay(today, signData))
            return;
        GameObject.FindGameObjectWithTag("MenuManager").GetComponent<MenuManager>().AddCoin(300, false);
        new GuangGaoTool().TuShi("已成功获得300金币");
        PlayerPrefs.SetString("PuFuJieMianGG_QianDaoShiJian", today.ToString());
        signData = today;
        // Reads the count back from PlayerPrefs, so after a weekly reset in Awake it restarts at
        // 1.
        var i = PlayerPrefs.GetInt("PuFuJieMianGG_ChiShu", 0) + 1;
        PlayerPrefs.SetInt("PuFuJieMianGG_ChiShu", i);
        if (i >= 3)
            gameObject.SetActive(false);
    }

    private bool IsOneDay(DateTime t1, DateTime t2)
    {
        return t1.Year == t2.Year && t1.Month == t2.Month && t1.Day == t2.Day;
    }
    private bool NeedClean()
    {
        var T1 = GetMonday(today);
        var T2 = GetMonday(signData);
        return IsOneDay(T1, T2);
    }
    private DateTime GetMonday(DateTime t)
    {
        // DayOfWeek gives Sunday as 0, so it becomes 7 and the week starts on Monday. For a
        // Wednesday, days = 1 - 3 = -2.
        int weekNow = (int)t.DayOfWeek;
        weekNow = weekNow == 0 ? 7 : weekNow;
        int days = 1 - weekNow;
        return t.AddDays(days);
    }
    public void AnZuoHuiDiaoOV()
    {
        SuiJiShu.MakeToast("未成功点击广告无法领取奖励");
    }
}
