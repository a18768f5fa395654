/*
 * Task panel with three rows built from cfg_taskdata entries 1 to 3: row 0 is the daily merge
 * task, row 1 the daily ad task and row 2 the score race. Each row reads its "state#progress"
 * string from PlayerPrefs, where state 2 means claimed. The claim button writes the claimed state,
 * pays diamonds through MainPanel, then refreshes the virtual list and the balances.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

public class RankUI : BasePanel
{
    private GList list_rank;//任务列表

    public RankUI(string packageName, UIPanelType uiPanelType, UIManager uiManager) : base(packageName, uiPanelType, uiManager)
    {
    }

    protected override void OnInitPannel()
    {
        contentPane.GetChild("btn_back").onClick.Add(() =>
        {
            ToOtherPanel(UIPanelType.MainUI);
        });

        contentPane.GetChild("btn_gold").onClick.Add(() =>
        {
            ToCloseUI();
            ToOtherPanel(UIPanelType.ShopUI);
        });

        contentPane.GetChild("btn_diamond").onClick.Add(() =>
        {
            ToCloseUI();
            ToOtherPanel(UIPanelType.ShopUI);
        });

        list_rank = contentPane.GetChild("list_rank").asList;
        list_rank.SetVirtual();
        list_rank.itemRenderer = ItemRenderer;
        // Row index i uses task ID i + 1, so the config must hold IDs 1 to 3.
        list_rank.numItems = 3;
    }

    void ItemRenderer(int index, GObject item)
    {
        GComponent gcom = item.asCom;
        JsonConfigs.TaskData taskData = DataManager.cfg_taskdata[index + 1];
        GButton btn_get = gcom.GetChild("btn_get").asButton;

        gcom.GetChild("icon").asLoader.url = "ui://Res_Common/" + taskData.Icon;

        if (index <= 1)//每日任务
        {
            gcom.GetChild("txt_des").text = taskData.Des;
            btn_get.title = taskData.RewardNumber.ToString();
            gcom.GetChild("txt_level").text = index.ToString();

            string[] numbers = null;
            if (index == 0)
            {
                numbers = PlayerPrefs.GetString(DataEvents.Data_today_task_hc).Split('#');
            }
            else if (index == 1)
            {
                numbers = PlayerPrefs.GetString(DataEvents.Data_today_task_ads).Split('#');
            }

            gcom.GetChild("txt_bar").text = "(" + numbers[1] + "/" + taskData.Count + ")";
            // Progress percent is done / Count * 100, so 3 of 5 gives 60.
            gcom.GetChild("bar").asProgress.value = float.Parse(numbers[1]) / taskData.Count * 100;

            // The reward is claimable only when it is not yet claimed (state not 2) and the
            // progress has reached Count.
            if (int.Parse(numbers[0]) != 2 && int.Parse(numbers[1]) >= taskData.Count)
            {
                btn_get.enabled = true;
            }
            else
            {
                btn_get.enabled = false;
            }

        }
        else//积分赛
        {
            // Shows the first score-race level (5, 10, … 10000) whose state is not 2. The goal is
            // always 1, so any progress above 0 enables the button.
            for (int i = 1; i <= 2000; i++)
            {
                string[] numbers = PlayerPrefs.GetString(DataEvents.Data_today_level_ + i * 5).Split('#');
                if (int.Parse(numbers[0]) != 2)
                {
                    //编号数据
                    gcom.GetChild("txt_des").text = string.Format(taskData.Des, i * 5);
                    btn_get.title = taskData.RewardNumber.ToString();
                    btn_get.enabled = int.Parse(numbers[1]) > 0;

                    //进度
                    gcom.GetChild("txt_bar").text = "(" + numbers[1] + "/" + 1 + ")";
                    gcom.GetChild("bar").asProgress.value = float.Parse(numbers[1]) / 1 * 100;

                    //关卡
                    gcom.GetChild("txt_level").text = (i * 5).ToString();
                    break;
                }
            }
        }

        // onClick.Set replaces any handler left from an earlier render. This matters because the
        // virtual list reuses item objects across indexes.
        btn_get.onClick.Set(() =>
        {

            // Claiming writes state 2 for the row. For the score race, the key is rebuilt from the
            // level shown in txt_level. Level 15 writes Data_today_level_15 = "2#1", so the next
            // render moves on to level 20.
            if (index == 0)
            {
                Debug.Log("ranks ====  合成==" + taskData.RewardNumber);
                //写入状态
                PlayerPrefs.SetString(DataEvents.Data_today_task_hc, "2#5");
                MainPanel.Instace.OnGetDiamond(taskData.RewardNumber);
            }
            else if (index == 1)
            {
                Debug.Log("ranks ====  广告==" + taskData.RewardNumber);
                //写入状态
                PlayerPrefs.SetString(DataEvents.Data_today_task_ads, "2#5");
                MainPanel.Instace.OnGetDiamond(taskData.RewardNumber);
            }
            else
            {
                //写入状态
                PlayerPrefs.SetString(DataEvents.Data_today_level_ + gcom.GetChild("txt_level").text, "2#1");
                Debug.Log("ranks ====  关卡 " + gcom.GetChild("txt_level").text + "  rw=  " + taskData.RewardNumber);
                MainPanel.Instace.OnGetDiamond(taskData.RewardNumber);
            }

            // Re-rendering shows the new state, and the balance refresh follows 0.1 s later
            // through GTween.
            list_rank.RefreshVirtualList();
            //刷新钻石
            OnUpdataMoney(0.1f);
        });
    }

    protected override void OnShown()
    {
        OnTop();
        OnUpdataMoney(0);
        //缩放界面
        OnScaleShow();
        list_rank.RefreshVirtualList();
    }

    public void OnUpdataMoney(float _time)
    {
        // After _time seconds, reads both balances by passing 0 to DataManager's change methods.
        GTween.DelayedCall(_time).OnComplete(() =>
        {
            contentPane.GetChild("btn_gold").asButton.title = MathChange.OnChangeGlodNumber(DataManager.OnChangeGold(0));
            contentPane.GetChild("btn_diamond").asButton.title = DataManager.OnChangeDiamond(0).ToString();
        });
    }

    private void OnTop()
    {
        // Hides the top bar for 0.5 s each time the panel opens.
        contentPane.GetChild("top").visible = false;
        GTween.DelayedCall(0.5f).OnComplete(() =>
        {
            contentPane.GetChild("top").visible = true;
        });
    }
}
