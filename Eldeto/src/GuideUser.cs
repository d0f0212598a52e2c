/*
 * Decides whether a guide object stays visible, and records that it was shown today. The day is
 * stored in PlayerPrefs as a yyyyMMdd integer, and a guide counts as shown today when the stored
 * value equals today's. Start destroys the object if it was already shown today to this user, if
 * the user data is modified, if the account counts as old, or if the player is on another
 * platform. clickToHide destroys it and records today.
 */
using System;
using UnityEngine;

public class GuideUser : MonoBehaviour
{

    public static string m_key="GUIDE";
    public static bool GuideShowedToday
    {
        get
        {
            // Today's date as the integer yyyyMMdd, which is the value written by the setters.
            int day = int.Parse(System.DateTime.Today.ToString("yyyyMMdd"));
            return day == PlayerPrefs.GetInt(m_key, 0);
        }
        set
        {
            if (value)
            {
                PlayerPrefs.SetInt(m_key,int.Parse(System.DateTime.Today.ToString("yyyyMMdd")));
            }
        }
    }

    public bool GetUserGuideShowedToday(uint UserID)
    {
        // This overwrites the shared static m_key, so GuideShowedToday then reads and writes this
        // user's key instead of "GUIDE".
        m_key = UserID.ToString();
        int day = int.Parse(System.DateTime.Today.ToString("yyyyMMdd"));
        return day == PlayerPrefs.GetInt(m_key, 0);
    }
    public void SetUserGuideShowedToday(uint UserID, bool ShowedToday)
    {
        m_key = UserID.ToString();
        // Passing false leaves the stored day unchanged; nothing clears it.
        if (ShowedToday)
        {
            PlayerPrefs.SetInt(m_key, int.Parse(System.DateTime.Today.ToString("yyyyMMdd")));
        }
    }

    private bool isOldAccount(string name, int modifyCount)
    {
        return !name.StartsWith("GOLD_") && modifyCount == 0;
    }

    void Start()
    {
        // 当天已经显示过一次引导 
        // IsFirst为真 找红名修改
        // 第三方的玩家
        if (GetUserGuideShowedToday(Eldeto.Common.HallLogic.UserDataEx.userData.dwUserId) ||
            Eldeto.Common.HallLogic.UserDataEx.userData.HasModified ||
            isOldAccount(Global.CurrentUser,Eldeto.Common.HallLogic.UserDataEx.userData.iLoginNameCnt) ||
            GlobalData.IsOtherPlatform())
        {
            hideNow();
        }
    }

    public void hideNow()
    {
        gameObject.SetActive(false);
        Destroy(gameObject);
    }

    public void clickToHide()
    {
        hideNow();
        SetUserGuideShowedToday(Eldeto.Common.HallLogic.UserDataEx.userData.dwUserId, true);
    }
}
