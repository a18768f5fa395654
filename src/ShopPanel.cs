/*
 * Shop panel that lists every tuoluo level with a price and a buy button, plus free gold and
 * diamond buttons behind rewarded ads. OnShown reads the best merged level, picks a random free
 * tuoluo and binds the virtual list. Each row's c_state then takes one of four states, and a
 * purchase goes through MainPanel.BuyTuoLuo before the list and balances refresh. Ad rewards come
 * back as Messenger events registered in OnInitPannel.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

/// <summary>
/// 商店列表
/// </summary>
public class ShopPanel : BasePanel
{
    private GList list_shops;//拖螺列表
    /// <summary>
    /// Best merged level with 1000 already added, so it compares directly with config IDs.
    /// </summary>
    private int merge_max;

    /// <summary>
    /// Picked by OnGetFreeTuoLuoId each time the panel opens. The ad reward buys this ID, not the
    /// row that was clicked.
    /// </summary>
    private int ads_tuoluoId;//免费的额拖螺ID


    public ShopPanel(string packageName, UIPanelType uiPanelType, UIManager uiManager) : base(packageName, uiPanelType, uiManager)
    {
    }

    protected override void OnInitPannel()
    {
        contentPane.GetChild("btn_diamond_free").asButton.title = DataManager.AUTO_BUY_DIAMOND.ToString();

        contentPane.GetChild("btn_close").onClick.Add(() =>
        {
            ToOtherPanel(UIPanelType.MainUI);
        });
        contentPane.GetChild("btn_gold_free").onClick.Add(() =>
        {
            AdsManager.Instance.GameShowReward(DataEvents.Event_ads_shop_gold);
        });
        contentPane.GetChild("btn_diamond_free").onClick.Add(() =>
        {
            AdsManager.Instance.GameShowReward(DataEvents.Event_ads_shop_diamond);
        });
        Messenger.AddListener(DataEvents.Event_ads_shop_gold, OnAdsFinishGold);
        Messenger.AddListener(DataEvents.Event_ads_shop_diamond, OnAdsFinishDiamond);
        Messenger.AddListener(DataEvents.Event_ads_shop_item, OnAdsFinishTuoLuo);
    }

    private void OnAdsFinishTuoLuo()
    {
        // Converts the ID back to a level and passes state 0 with no diamond cost. This uses
        // list_shops, which exists only after OnShown has run.
        MainPanel.Instace.BuyTuoLuo(ads_tuoluoId - 1000, 0, 0);
        list_shops.RefreshVirtualList();
        OnUpdataMoney(0.1f);
    }

    private void OnAdsFinishGold()
    {
        // Recomputes the ad gold at reward time from the current best merge level.
        MainPanel.Instace.OnGetGold(DataManager.OnAddShopGold());
        OnUpdataMoney(0.1f);
    }
    private void OnAdsFinishDiamond()
    {
        MainPanel.Instace.OnGetDiamond(DataManager.AUTO_BUY_DIAMOND);
        OnUpdataMoney(0.1f);
    }
    private void RenderListItemShop(int index, GObject obj)
    {
        GComponent gcom = obj.asCom;
        Controller c_state = gcom.GetController("c_state");

        // Row index i shows config ID 1001 + i, which is level i + 1.
        int tuoluoId = 1001 + index;
        JsonConfigs.TuoLuoBase tuoLuoBase = DataManager.cfg_tuoluobase[tuoluoId];



        gcom.GetChild("txt_gold").text = MathChange.OnChangeGlodNumber(DataManager.OnGetTuoLuoBuyGold(tuoluoId).ToString());
        gcom.GetChild("txt_diamond").text = tuoLuoBase.Diamond.ToString();
        gcom.GetChild("txt_index").text = (index + 1).ToString();
        gcom.GetChild("icon").asLoader.url = "ui://Res_Common/" + (index + 1);

        // Each row's state depends on its distance from the best ID. Row 0 and IDs below max − 4
        // are state 1; exactly max − 4 is the ad state 0; up to max − 3 is diamond state 2; the
        // rest are locked. With best level 8 (1008): IDs 1001–1003 are state 1, 1004 is the ad,
        // 1005 is diamond, and 1006 onward is locked.
        if (index == 0 || merge_max - 4 > tuoluoId)//解锁
        {
            c_state.selectedIndex = 1;
        }
        else if (merge_max - 4 == tuoluoId)//目前最高-4，显示为广告
        {
            c_state.selectedIndex = 0;
        }
        else if (merge_max - 3 >= tuoluoId)//目前最高-3,显示为钻石
        {
            Debug.Log(tuoluoId + " _tuoLuoBase.Dimaond==" + tuoLuoBase.Diamond);
            c_state.selectedIndex = 2;
        }
        else//显示没有开启
        {
            c_state.selectedIndex = 3;
            gcom.GetChild("icon").asLoader.url = "ui://Res_Common/null";
        }

        GButton btn_buy = gcom.GetChild("btn_buy").asButton;
        // The buy button copies the row state, so its look matches the row.
        btn_buy.GetController("c_button").selectedIndex = c_state.selectedIndex;
        btn_buy.onClick.Set(() =>
        {
            // A negative result from MainPanel.isCheckPos means there is no free slot, so nothing
            // is bought.
            if (MainPanel.Instace.isCheckPos() >= 0)
            {
                //是否免费
                if (c_state.selectedIndex == 0)
                {
                    AdsManager.Instance.GameShowReward(DataEvents.Event_ads_shop_item);
                }
                else
                {
                    OnSendTipBoxUI("购买成功");
                    // Rows in state 1 or 2 buy directly, passing the row state and its diamond
                    // cost to BuyTuoLuo.
                    MainPanel.Instace.BuyTuoLuo(tuoluoId - 1000, c_state.selectedIndex, tuoLuoBase.Diamond);
                    list_shops.RefreshVirtualList();
                    OnUpdataMoney(0.1f);
                }

                Debug.Log("可以购买==" + c_state.selectedIndex);
            }
            else
            {
                Debug.Log("位置已满=====");
                OnSendTipBoxUI("位置已满");
            }
        });
    }

    public void OnUpdataMoney(float _time)
    {
        GTween.DelayedCall(_time).OnComplete(() =>
        {
            contentPane.GetChild("btn_gold").asButton.title = MathChange.OnChangeGlodNumber(DataManager.OnChangeGold(0));
            contentPane.GetChild("btn_diamond").asButton.title = DataManager.OnChangeDiamond(0).ToString();
        });
    }

    protected override void OnShown()
    {
        OnTop();
        OnUpdataMoney(0);
        //缩放界面
        OnScaleShow();

        merge_max = DataManager.GetMergeMax() + 1000;
        ads_tuoluoId = DataManager.OnGetFreeTuoLuoId();
        Debug.Log("shopid   " + ads_tuoluoId + "   " + merge_max);

        // The list is bound on every show, so setting numItems re-renders all 21 rows with the
        // fresh merge_max.
        list_shops = contentPane.GetChild("list_shop").asList;
        list_shops.SetVirtual();
        list_shops.itemRenderer = RenderListItemShop;
        list_shops.numItems = DataManager.TUOLUO_MAX_LEVEL;

        contentPane.GetChild("btn_gold_free").asButton.title = MathChange.OnChangeGlodNumber(DataManager.OnAddShopGold().ToString());

    }

    private void OnTop()
    {
        contentPane.GetChild("top").visible = false;
        GTween.DelayedCall(0.5f).OnComplete(() =>
        {
            contentPane.GetChild("top").visible = true;
        });
    }
}
