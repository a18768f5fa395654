/*
 * Pays out the diamonds stored under Data_boss_box_diamond, either once or doubled after a
 * rewarded ad. beisu holds the multiplier chosen by the button pressed. OnFinishAds applies it,
 * zeroes the stored amount and returns to the main UI. The ad listener is added on each show and
 * removed on hide.
 */
using UnityEngine;
using FairyGUI;

public class MainBoxUI : BasePanel
{
    public MainBoxUI(string packageName, UIPanelType uiPanelType, UIManager uiManager) : base(packageName, uiPanelType, uiManager)
    {

    }
    public int beisu;
    protected override void OnInitPannel()
    {
        contentPane.GetChild("btn_get").onClick.Add(() =>
        {
            beisu = 1;
            // Once game_Time reaches SHOW_FULL_ADS_TIME, a fullscreen ad is shown and the timer
            // reset; the payout follows either way.
            if (InputManager.Instance.game_Time >= DataManager.SHOW_FULL_ADS_TIME)
            {
                InputManager.Instance.game_Time = 0;
                AdsManager.Instance.UI_ShowFullscreenVideo();
            }
            OnFinishAds();
        });
        contentPane.GetChild("btn_ads").onClick.Add(() =>
        {
            beisu = 2;
            AdsManager.Instance.GameShowReward(DataEvents.Data_boss_box_diamond);
        });
    }

    protected override void OnShown()
    {
        Messenger.AddListener(DataEvents.Data_boss_box_diamond, OnFinishAds);
        OnScaleShow();
        contentPane.GetChild("txt_diamond").text = "x" + PlayerPrefs.GetInt(DataEvents.Data_boss_box_diamond);
    }

    void OnFinishAds()
    {
        ToOtherPanel(UIPanelType.MainUI);
        // A stored 30 pays 60 via the ad; the store is then zeroed, so reopening shows x0.
        MainPanel.Instace.AddDiamondAnimaod(PlayerPrefs.GetInt(DataEvents.Data_boss_box_diamond) * beisu);
        PlayerPrefs.SetInt(DataEvents.Data_boss_box_diamond, 0);
    }

    protected override void OnHide()
    {
        if (Messenger.eventTable.ContainsKey(DataEvents.Data_boss_box_diamond))
        {
            Messenger.RemoveListener(DataEvents.Data_boss_box_diamond, OnFinishAds);
        }
    }
}
