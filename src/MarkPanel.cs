/*
 * Each card button passes its product name and an end time computed when the button is tapped. Buy
 * registers an end callback and then starts the purchase. The callback searches the returned list
 * for that product. A match sets the end, saves, consumes the purchase, refreshes the main panel
 * and closes; otherwise a failure toast appears.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 会员界面: the week, month and year cards, bought through the store. Only a paid answer of the
/// store makes the player a member.
/// </summary>
public class MarkPanel : PanelLogic
{
    public MarkPanel() : base("MarkPanel")
    {
    }

    protected override void OnInit()
    {
        BindButton("WeekCard", () => { Buy("周卡", DateTime.Now.AddDays(7)); });
        BindButton("MonthCard", () => { Buy("月卡", DateTime.Now.AddMonths(1)); });
        BindButton("YearCard", () => { Buy("年卡", DateTime.Now.AddYears(1)); });
        BindButton("CloseMarkBtn", HideSelf);
    }

    private void Buy(string productName, DateTime targetTime)
    {
        TJIap.Param param = new TJIap.Param();
        param.productName = productName;
        param.cbi.Add(TJ.DevKit.EventType.结束, (List<TJ.IAP.Param> list) =>
        {
            foreach (TJ.IAP.Param item in list)
            {
                if (item.product.name.Equals(productName))
                {
                    // The new end replaces any earlier one rather than adding to it: a week card
                    // bought with a month still left ends seven days after the tap.
                    Player.main.markTargetTime = targetTime;
                    Player.main.SaveConfig();
                    TJSDK.Instance.ShowToast(productName + "购买成功");
                    TJ.IAP.Api.Consume(item);
                    UIManager.GetPanelScript<MainPanel>().ResotreBuySuccess();
                    HideSelf();
                    return;
                }
            }
            TJSDK.Instance.ShowToast("购买失败");
        });
        TJIap.Buy(param);
    }
}
