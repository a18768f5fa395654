/*
 * Lets the player start timed automatic merging on the main panel, either by paying diamonds or by
 * finishing a rewarded ad. Both paths end in OnAutoMerge, which returns to the main UI and applies
 * the diamond change. It also sets the main panel's auto-merge flag and countdown once that
 * panel's transition finishes. Button handlers are wired once in OnInitPannel, while OnShown
 * refreshes the buy button and the diamond count on each show.
 */
using UnityEngine;
using FairyGUI;

public class AutoUI : BasePanel
{
    public AutoUI(string packageName, UIPanelType uiPanelType, UIManager uiManager) : base(packageName, uiPanelType, uiManager)
    {

    }
    protected override void OnInitPannel()
    {
        //充值按钮
        contentPane.GetChild("btn_diamond").onClick.Add(() => 
        {
            ToCloseUI();
            ToOtherPanel(UIPanelType.ShopUI);
        });
        // The speed button's label doubles as the price display.
        contentPane.GetChild("btn_speed").text =""+ DataManager.AUTO_BUY_DIAMOND;
        contentPane.GetChild("txt_time").text = DataManager.AUTO_MERGE_TIME.ToString()+"s";
        //返回
        contentPane.GetChild("btn_back").onClick.Add(() => 
        {
            ToOtherPanel(UIPanelType.MainUI);
        });
        //用钻石购买自动合成
        contentPane.GetChild("btn_speed").onClick.Add(() => 
        {

            // A purchase is refused while merging is already running, so a running countdown is
            // never restarted by a second payment.
            if (!MainPanel.Instace.isAutoMerge)
            {
                // The balance is read by calling OnChangeDiamond with a change of 0; with a price
                // of 50 and a balance of 40 nothing is bought and only a log is written.
                if (DataManager.OnChangeDiamond(0) >= DataManager.AUTO_BUY_DIAMOND)
                {
                    // The price is passed negated, while the ad path passes 0.
                    OnAutoMerge(-DataManager.AUTO_BUY_DIAMOND);
                    return;
                }
                else
                {
                    Debug.Log("钻石不够");
                    return;
                }
            }
            else
            {
                Debug.Log("自动合成中....");
            }

        });
        //观看广告
        Messenger.AddListener(DataEvents.Event_ads_merge, OnAdsFinish);
        contentPane.GetChild("btn_ads").onClick.Add(() => 
        {
            AdsManager.Instance.GameShowReward(DataEvents.Event_ads_merge);
        });
    }

    void OnAdsFinish()
    {
        OnAutoMerge(0);
    }
    void OnAutoMerge(int diamond)
    {
        // The flag, the button title and total_time are set only when t_auto finishes, so they
        // take effect after the switch to the main UI below.
        MainPanel.Instace.t_auto.Play(() =>
        {
            MainPanel.Instace.isAutoMerge = true;
            MainPanel.Instace.btn_auto.title = DataManager.AUTO_MERGE_TIME.ToString();
            MainPanel.Instace.total_time = DataManager.AUTO_MERGE_TIME;
        });
        ToOtherPanel(UIPanelType.MainUI);
        MainPanel.Instace.OnGetDiamond(diamond);
        // The diamond label is refreshed 0.1 s later, after OnGetDiamond has run.
        OnUpdataMoney(.1f);
    }
    protected override void OnShown()
    {
        //更新按钮是否可用
        contentPane.GetChild("btn_speed").enabled = DataManager.OnChangeDiamond(0) >= DataManager.AUTO_BUY_DIAMOND;
        OnUpdataMoney(0);
        OnScaleShow();
        OnTop();
    }
    /// <summary>
    /// 更新钻石显示
    /// </summary>
    /// <param name="_time"></param>
    public void OnUpdataMoney(float _time)
    {
        // Even a delay of 0 goes through DelayedCall, so the label is read after the balance
        // change.
        GTween.DelayedCall(_time).OnComplete(() =>
        {
            contentPane.GetChild("btn_diamond").asButton.title = DataManager.OnChangeDiamond(0) + "";
        });
    }

    void OnTop()
    {
        // The top element stays hidden for 0.5 s after each show.
        contentPane.GetChild("top").visible = false;
        GTween.DelayedCall(.5f).OnComplete(()=> {
            contentPane.GetChild("top").visible = true;
        });
    }
}
