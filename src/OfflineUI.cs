/*
 * Offline-earnings panel that shows the gold amount DataManager.IsCheckOpenOffline left in
 * total_gold. It pays that amount either directly or doubled after a rewarded ad, then returns to
 * the main UI.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

/// <summary>
/// 离线界面
/// </summary>
public class OfflineUI : BasePanel
{
    public static System.Numerics.BigInteger total_gold;

    public OfflineUI(string packageName, UIPanelType uiPanelType, UIManager uiManager) : base(packageName, uiPanelType, uiManager)
    {
    }

    protected override void OnInitPannel()
    {
        contentPane.GetChild("btn_get").onClick.Add(() =>
        {
            MainPanel.Instace.OnGetGold(OfflineUI.total_gold);
            ToOtherPanel(UIPanelType.MainUI);
            OnSendTipBoxUI("成功领取");
        });

        // The same event name is given to GameShowReward below, which links the offline ad to
        // OnAdsFinish.
        Messenger.AddListener(DataEvents.Event_ads_Offline, OnAdsFinish);

        contentPane.GetChild("btn_ads").onClick.Add(() =>
        {
            AdsManager.Instance.GameShowReward(DataEvents.Event_ads_Offline);
        });
    }

    private void OnAdsFinish()
    {
        // The ad path pays twice the stored amount.
        MainPanel.Instace.OnGetGold(OfflineUI.total_gold * 2);
        ToOtherPanel(UIPanelType.MainUI);
    }

    protected override void OnShown()
    {
        //缩放界面
        OnScaleShow();

        contentPane.GetChild("txt_gold").text = OfflineUI.total_gold.ToString();
        Debug.Log("total_gold=" + OfflineUI.total_gold);
    }
}
