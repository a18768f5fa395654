/*
 * Upgrade prompt that shows the level on MainPanel's selected merge button next to the level one
 * higher. It offers a rewarded ad under Event_ads_upgrade. Both buttons reset InputManager's
 * game_Time and return to the main UI, and the back button also requests a fullscreen video.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

/// <summary>
/// 升级界面
/// </summary>
public class UpgradeUI : BasePanel
{
    private GButton btn_down, btn_up;

    private string at_tuoluo_level;

    public UpgradeUI(string packageName, UIPanelType uiPanelType, UIManager uiManager) : base(packageName, uiPanelType, uiManager)
    {
    }

    protected override void OnInitPannel()
    {
        contentPane.GetChild("btn_back").onClick.Add(() =>
        {
            ToOtherPanel(UIPanelType.MainUI);

            AdsManager.Instance.UI_ShowFullscreenVideo();
            InputManager.Instance.game_Time = 0;
        });

        contentPane.GetChild("btn_ads").onClick.Add(() =>
        {
            InputManager.Instance.game_Time = 0;
            AdsManager.Instance.GameShowReward(DataEvents.Event_ads_upgrade);
            Debug.Log("pos = " + MainPanel.Instace.at_upgrade_merge_btn.name + "  level=" + MainPanel.Instace.at_upgrade_merge_btn.title);
            // Switches to the main UI right after requesting the ad, without waiting for the ad to
            // finish.
            ToOtherPanel(UIPanelType.MainUI);
        });

        btn_down = contentPane.GetChild("btn_down").asButton;
        btn_up = contentPane.GetChild("btn_up").asButton;
    }


    protected override void OnShown()
    {
        // The button title holds the level as text, and int.Parse needs a plain integer. For
        // example, "4" shows the icons for 4 and 5.
        at_tuoluo_level = MainPanel.Instace.at_upgrade_merge_btn.title;
        btn_down.icon = ResAddress.TL_icon + at_tuoluo_level;
        btn_down.title = at_tuoluo_level;

        btn_up.icon = ResAddress.TL_icon + (int.Parse(at_tuoluo_level) + 1);
        btn_up.title = (int.Parse(at_tuoluo_level) + 1).ToString();
    }
}
