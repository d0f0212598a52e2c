/*
 * Reward panel for time-limited awards. ShowPanel instantiates the prefab under a parent, and
 * SetData fills it from a SpecialTimeAwardRespUnit, returning false when there is nothing to claim
 * so the caller can discard the panel.
 */
using System;
using System.Linq;
using UnityEngine;
using Eldeto.Common;

public class RewardsSpecialTimePanel : RewardsPopPanelBase
{
    public UILabel PrizeTypeLabel;
    public UILabel PrizeNumLabel;
    private void Start()
    {
    }
    private void Update()
    {
    }
    /// <summary>
    /// 添加数据方式
    /// </summary>
    /// <param name="awardData"></param>
    /// <returns></returns>
    public override bool SetData(object awardData)
    {
        // The cast is unchecked, so any other argument type throws.
        SpecialTimeAwardRespUnit resp = (SpecialTimeAwardRespUnit)(awardData);
        if (resp.Items.Count <= 0)
        {
            Debug.LogError("---RewardsSpecialTimePanel.cs---SpecialTimeAwardRespUnit.Items.Count=0---");
            return false;
        }
        // Only the first prize entry is shown and claimed.
        PriseCfgValSpec cfg = resp.Items[0];

        if (cfg.Accepted)
        {
            Debug.LogError("---RewardsSpecialTimePanel.cs---PriseCfgValSpec.Accepted=true---");
            return false;
        }

        PrizeCategory = resp.category;
        PrizeType = resp.atype;
        PrizeNum = 1000;

        PrizeNum = cfg.iValue;
        // Replaces the literal 1000 in the label's current text with the real amount; for example,
        // an iValue of 5000 turns 1000 into 5000.
        PrizeNumLabel.text = PrizeNumLabel.text.Replace("1000", PrizeNum.ToString());
        return true;
    }


    /// <summary>
    /// 在指定的节点下挂接奖励界面
    /// </summary>
    /// <returns></returns>
    public static RewardsPopPanelBase ShowPanel(GameObject parent)
    {
        UnityEngine.Object prefab = Resources.Load("Prefabs/RewardsSpecialTimePanel") as GameObject;
        GameObject go = UnityEngine.Object.Instantiate(prefab) as GameObject;
        go.transform.parent = parent.transform;
        // Setting transform.parent keeps world scale, so the local scale is reset to the prefab's
        // own value after reparenting.
        go.transform.localScale = ((GameObject)prefab).transform.localScale;
        go.transform.localPosition = new Vector3(0, 0, RewardsModule.BASE_Z);
        return go.GetComponent<RewardsSpecialTimePanel>();
    }
}
