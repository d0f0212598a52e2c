/*
 * Fills the profile panel once at start from the locally cached hall user data. Total games and
 * win rate come from the win, loss and draw counts in CommonInfo. The per-player records come from
 * regex matches on the XmlInfo string, one attribute per label. A label whose attribute is missing
 * keeps whatever text it already had.
 */
using UnityEngine;
using System.Text.RegularExpressions;
using Eldeto.Common;
using System;

/***************************************************

//文件名称：RegisterGameInfo
//功能描述：注册页获取、显示游戏信息

*/
public class RegisterGameInfo : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        #region 基础信息
        //总局数
        UILabel total_count = transform.Find("total/Label_total").gameObject.GetComponent<UILabel>();
        //获取本地数据
        WPServer_CommonInfo_Res info = HallLogic.UserDataEx.CommonInfo;
        // Draws count toward the total even though they are neither wins nor losses.
        int total = info.iWin + info.iLose + info.iDraw;
        total_count.text = (total).ToString();

        //胜率
        UILabel win_rate = transform.Find("win_rate/Label_win_rate").gameObject.GetComponent<UILabel>();
        int totalRate = info.iWin + info.iLose + info.iDraw;
        // A zero total is bumped to 1 so the division below gives 0% instead of failing.
        if (totalRate == 0)
            totalRate = 1;
        // For 3 wins, 4 losses and 1 draw, 3 / 8 * 100 gives 37.5, displayed as "37.5%".
        win_rate.text = (Math.Round(info.iWin * 1.0 / (totalRate) * 100, 2)) + "%";
        #endregion

        #region XML字段信息显示

        UILabel five_score = transform.Find("five_score/count").GetComponent<UILabel>();
        UILabel ten_score = transform.Find("ten_score/count").GetComponent<UILabel>();
        UILabel k_score = transform.Find("k_score/count").GetComponent<UILabel>();
        UILabel most_score = transform.Find("most_score/score").GetComponent<UILabel>();
        UILabel most_lost = transform.Find("most_lost_score/score").GetComponent<UILabel>();
        //大字段，用来存取值
        string xmlInfo = HallLogic.UserDataEx.XmlInfo;
        // With no XML string, all five record labels keep their prefab text.
        if (xmlInfo != null)
        {
            DebugManager.LogError("xml info " + xmlInfo);
            // Each pattern captures the digits inside a quoted attribute value and uses only the
            // first match; for example MaxZhuafen="120" puts "120" in the label. Non-digit values
            // do not match and are ignored.
            Match matche = Regex.Match(xmlInfo, "MaxZhuafen=\"(\\d+)\"");
            if (matche.Success)
            {
                most_score.text = matche.Groups[1].Value;
            }
            matche = Regex.Match(xmlInfo, "MaxBeiZhua=\"(\\d+)\"");
            if (matche.Success)
            {
                most_lost.text = matche.Groups[1].Value;
            }
            //搜索5K
            matche = Regex.Match(xmlInfo, "cp5=\"(\\d+)\"");
            if (matche.Success)
            {
                five_score.text = matche.Groups[1].Value;
            }
            //搜索10K
            matche = Regex.Match(xmlInfo, "cp10=\"(\\d+)\"");
            if (matche.Success)
            {
                ten_score.text = matche.Groups[1].Value;
            }
            //搜索AK
            matche = Regex.Match(xmlInfo, "cpA=\"(\\d+)\"");
            if (matche.Success)
            {
                k_score.text = matche.Groups[1].Value;
            }
        }
        #endregion

    }
}
