/*
 * Drives the main merge board: a FairyGUI list of slot buttons, each showing a level in its title
 * and saved in PlayerPrefs under its own name as "level#fire". A drag starts in OnDargBtn, which
 * records the source slot in the gbtn_ fields. The drop handler from OnSetBtn records the target
 * in the sbtn_ fields, changes the target and sets merge_state. The shared drag-end handler then
 * reads merge_state to decide what happens to the source slot. Buying fills the first empty slot,
 * and gold and diamond changes redraw the counters and the buy button. OnUpdate runs a timed
 * auto-merge that pairs equal slots and sends slots to fire, and GuideBaseLayer shows one tutorial
 * step at a time, keyed by PlayerPrefs.
 */
using FairyGUI;
using UnityEngine;
using BigInteger = System.Numerics.BigInteger;

public class MainPanel : BasePanel
{
    /// <summary>
    /// Set by the constructor, so it points at the most recently constructed panel.
    /// </summary>
    public static MainPanel Instace;

    /// <summary>
    /// While true, OnUpdate counts total_time down and runs one auto-merge step each frame.
    /// </summary>
    public bool isAutoMerge;

    /// <summary>
    /// Outcome of the current drag. START is set when a drag begins, the drop handler replaces it,
    /// and the drag-end handler acts on it. If the drop returns early (dropped on itself, a level-0
    /// source, or nothing), it stays START and the source keeps its level.
    /// </summary>
    enum TuoLuoState
    {
        NULL = 0,
        MERGE = 1,
        EXCHANGE = 2,
        MAX = 3,
        START = 4,
        DELETE = 5,
        FIRE = 6,
    }

    /// <summary>
    /// Seconds left in the auto-merge run. The button shows the value truncated plus one, so 2.3
    /// displays "3s".
    /// </summary>
    public float total_time;

    public GButton btn_auto;
    public Transition t_auto;

    /// <summary>
    /// Gate that lets OnAutoMerge start a new cycle. It is cleared while a cycle runs and set again
    /// at once when no pair exists, or after one second otherwise.
    /// </summary>
    bool isAutoComplete;

    /// <summary>
    /// Gate for OnAutoFire. It is cleared when a send is attempted and set again two seconds later.
    /// </summary>
    bool isAutoFire;

    private GButton btn_del;

    private Transition t_btn_del;

    public GButton btn_buy;

    /// <summary>
    /// Number of slots in merger_list; assigning it to numItems renders that many items.
    /// </summary>
    public int UnLockMaxPos = DataManager.MERGE_MAX_POS;

    GList merger_list;

    GComponent merge_anim;
    /// <summary>
    /// Written by drag start, the drop handler and OnFinishFire; read by the drag-end handler.
    /// </summary>
    TuoLuoState merge_state;

    /// <summary>
    /// Source slot of the current drag, captured at drag start: its name (also its PlayerPrefs
    /// key), level text and fire flag as "1" or "0".
    /// </summary>
    string gbtn_name;
    string gbtn_level;
    string gbtn_fire;
    MainMergeItem gbtnItem;

    /// <summary>
    /// Target slot of the current drop. sbtn_level and sbtn_fire are captured before the target is
    /// overwritten, so a swap can give the old values back to the source.
    /// </summary>
    string sbtn_name;
    string sbtn_level;
    string sbtn_fire;
    MainMergeItem sbtnItem;

    /// <summary>
    /// Set true when a drag starts on a slot that is not firing; nothing in this panel sets it back
    /// to false.
    /// </summary>
    public static bool isDragHave;
    GButton btn_gold;

    GButton btn_diamond;
    GButton btn_box;

    /// <summary>
    /// Slot remembered by OnShowUpgradeUI; UpgradeTuoLuolevel raises it by one level when the ad
    /// reward event arrives.
    /// </summary>
    public GButton at_upgrade_merge_btn;

    /// <summary>
    /// Pointer image used by the tutorial. It is replaced or disposed before each new guide, so
    /// only one exists at a time.
    /// </summary>
    GImage guide_hand;
    GButton btn_guide1;
    GButton btn_guide2;
    public MainPanel(string packageName, UIPanelType uiPanelType, UIManager uiManager) : base(packageName,
        uiPanelType, uiManager)
    {
        Instace = this;
    }

    protected override void OnInitPannel()
    {
        // These three events come back from other code: the fire state, and the rewards for the
        // two ads (upgrade a slot, free purchase).
        Messenger.AddListener(DataEvents.Event_IsFire, OnFinishFire);
        Messenger.AddListener(DataEvents.Event_ads_upgrade, UpgradeTuoLuolevel);
        Messenger.AddListener(DataEvents.Event_ads_buy_tuoluo, OnAdsFinishBuy);
        // Makes every list item built from main_merge a MainMergeItem, which the drag and drop
        // code casts to.
        UIObjectFactory.SetPackageItemExtension("ui://MainUI/main_merge", typeof(MainMergeItem));

        GameObject battleScene = Resources.Load<GameObject>("Prefabs/zhanpan");

        GameObject beatscene = GameObject.Instantiate(battleScene);
        beatscene.name = "BattleScene";
        beatscene.transform.localPosition = new Vector3(0, 0, 0);
        // Turns off multi-touch, so only one touch can start a drag at a time.
        Input.multiTouchEnabled = false;
 
        contentPane.GetChild("btn_shop").onClick.Add(delegate { ToOtherPanel(UIPanelType.ShopUI); });
        contentPane.GetChild("btn_set").onClick.Add(delegate { ToOtherPanel(UIPanelType.SetUI); });
        contentPane.GetChild("btn_rank").onClick.Add(delegate { ToOtherPanel(UIPanelType.RankUI); });

        btn_gold = contentPane.GetChild("btn_gold").asButton;
        btn_diamond = contentPane.GetChild("btn_diamond").asButton;
        btn_gold.onClick.Add(delegate { ToOtherPanel(UIPanelType.ShopUI); });
        btn_diamond.onClick.Add(delegate { ToOtherPanel(UIPanelType.ShopUI); });

        btn_box = contentPane.GetChild("btn_box").asButton;
        btn_box.onClick.Add(delegate { ToOtherPanel(UIPanelType.MainBoxUI); });
        AddEffect(btn_box, ResPath.baoxiang);

        contentPane.GetChild("btn_url").onClick.Add(delegate
        {
            Application.OpenURL("https://www.taptap.com/app/YOUR_APP_ID/review"); 
        });
         
        btn_del = contentPane.GetChild("btn_del").asButton;
        t_btn_del = contentPane.GetTransition("t_btn_del");
        // Dropping a slot on the delete button sells it; the drop handler recognises the button by
        // its name "btn_del".
        OnSetBtn(btn_del);

        btn_buy = contentPane.GetChild("btn_buy").asButton;
        btn_buy.onClick.Add(delegate
        {
            // The ads child is visible only when GetBuyinfo found the gold too low. In that case a
            // rewarded ad is shown and its event later calls OnAdsFinishBuy for a free purchase;
            // otherwise the slot is bought with gold.
            if (btn_buy.GetChild("ads").visible)
            {
                AdsManager.Instance.GameShowReward(DataEvents.Event_ads_buy_tuoluo);
            }
            else
            {
                BuyTuoLuo(-1, 1, 0);
            }
        });

        GButton btn_fire = contentPane.GetChild("btn_fire").asButton;
        OnSetBtn(btn_fire);

        btn_auto = contentPane.GetChild("btn_auto").asButton;
        t_auto = btn_auto.GetTransition("t_auto");
        btn_auto.onClick.Add(delegate
        {
            // While a run is active, clicking only logs, so a new run cannot be opened on top of
            // it.
            if (isAutoMerge)
            {
                Debug.Log("自动合成中");
            }
            else
            {
                ToOtherPanel(UIPanelType.AutoUI);
            }
        });
        merger_list = contentPane.GetChild("merger_list").asList;
        merger_list.itemRenderer = RenderListItemMerge;

        // Setting numItems renders every slot through RenderListItemMerge, which also attaches the
        // drag and drop handlers.
        merger_list.numItems = UnLockMaxPos;
        merge_anim = contentPane.GetChild("merge_anim").asCom;
        merge_anim.visible = false;

        // Both auto gates start open, so the first auto-merge frame can act at once.
        isAutoComplete = true;
        isAutoFire = true;

        // Zero deltas only redraw the buy button, the gold and diamond counters and the box from
        // saved values.
        GetBuyinfo();
        OnGetGold(0);
        OnGetDiamond(0);
        AddBoxDiamond(0);

        // If the offline panel opens, the method returns and the guide is not started from here.
        if (DataManager.IsCheckOpenOffline())
        {
            ToOtherPanel(UIPanelType.OfflineUI);
            return;
        }

       GuideBaseLayer();
    }

    /// <summary>
    /// Called for the buy-ad reward: the purchase runs in state 0, so no gold is charged and the
    /// upgrade panel is not offered.
    /// </summary>
    private void OnAdsFinishBuy()
    {
        BuyTuoLuo(-1, 0, 0);
    }

    /// <summary>
    /// Walks the guide steps from 1 up to the config count and handles only the first one whose key
    /// is not yet in PlayerPrefs, then returns; one call shows at most one step. Step 1 points at
    /// the buy button. Steps 2 and 3 save their key first, so they run once. Step 4 appears only
    /// when the highest merged level is exactly 5. Steps 5 to 7 stop the walk without acting, and
    /// any higher index is skipped by the continue.
    /// </summary>
    public void GuideBaseLayer()
    {
        for (int index = 1; index <= DataManager.cfg_guidedata.Count; index++)
        {
            string key = DataManager.cfg_guidedata[index].Data;
            if (!PlayerPrefs.HasKey(key))
            {
                switch (index)
                {
                    case 1:
                        _uiManager.OnOpenGuide(btn_buy, false, GuidePos.Up, key);
                        break;
                    case 2:
                        if (!PlayerPrefs.HasKey(key))
                        {
                            PlayerPrefs.SetInt(key,0);
                            guideMerge();
                        }
                        break;
                    case 3:
                        if (!PlayerPrefs.HasKey(key))
                        {
                            PlayerPrefs.SetInt(key,0);
                            guideDargBattle();
                        }
                        break;
                    case 4:
                        if (PlayerPrefs.GetInt(DataEvents.Data_Tl_Merge_Max) == 5)
                        {
                            _uiManager.OnOpenGuide(btn_auto, false, GuidePos.Right, key);
                        }
                        break;
                    case 5:
                    case 6:
                    case 7:
                        break;
                    default:
                        continue;
                }

                return;
            }
        }
    }

    /// <summary>
    /// Finds the first pair i&lt;j with the same positive level for the merge guide. If there is
    /// none, both fields stay null and guideMerge removes the hand. Titles are parsed as integers,
    /// so each title must be numeric.
    /// </summary>
    private void OnGetTwoMerge()
    {
        btn_guide1 = null;
        btn_guide2 = null;
        for (int i = 0; i < merger_list.numItems; i++)
        {
            for (int j = i + 1; j < merger_list.numItems; j++)
            {
                if (int.Parse(merger_list.GetChildAt(i).asButton.title) > 0 && i != j && merger_list.GetChildAt(i).asButton.title == merger_list.GetChildAt(j).asButton.title)
                {
                    btn_guide1 = merger_list.GetChildAt(i).asButton;
                    btn_guide2 = merger_list.GetChildAt(j).asButton;
                    Debug.Log("<color=red>btn_guide1====</color>" + btn_guide1.name + "   " + btn_guide1.title);
                    Debug.Log("<color=red>btn_guide2====</color>" + btn_guide2.name + "    " + btn_guide2.title);
                    return;
                }
            }
        }
    }

    /// <summary>
    /// The 0.1 s delay lets the list settle before positions are read. Slot positions are local to
    /// the list, so the list position is added, and the hand loops forever between the two slots
    /// with a fixed offset until a merge or a new guide disposes it.
    /// </summary>
    void guideMerge()
    {
        OnGetTwoMerge();
        GTween.DelayedCall(0.1f).OnComplete(delegate
        {
            if (btn_guide1 != null)
            { 
                if (guide_hand != null)
                {
                    guide_hand.Dispose();
                    guide_hand = null;
                }
                guide_hand = UIPackage.CreateObject("Res_Common", "hand").asImage;
                guide_hand.rotation = 180f;
                guide_hand.SetPivot(0.5f, 0.5f);
                GRoot.inst.AddChild(guide_hand);
                GTween.To(btn_guide1.position + merger_list.position, btn_guide2.position + merger_list.position, 2)
                    .OnUpdate(delegate (GTweener tweener)
                    {
                        if (guide_hand != null)
                        {
                            guide_hand.position = tweener.value.vec3 + new Vector3(50, 100, 0);
                        }
                    }).SetRepeat(-1);
            }
            else
            {
                if (guide_hand != null)
                {
                    guide_hand.Dispose();
                    guide_hand = null;
                }
            }
        });
    }

    /// <summary>
    /// Points from the first occupied slot to the fire button. The fire button is a direct child of
    /// the panel, so only the slot position needs the list offset.
    /// </summary>
    void guideDargBattle()
    {
        Debug.Log("=======================battle");
        for (int i = 0; i < merger_list.numItems; i++)
        {
            if (int.Parse(merger_list.GetChildAt(i).asButton.title) > 0)
            {
                btn_guide1 = merger_list.GetChildAt(i).asButton;
                break;
            }
        }

        btn_guide2 = contentPane.GetChild("btn_fire").asButton;
        GTween.DelayedCall(0.2f).OnComplete(delegate
        {
            if (btn_guide1 != null)
            { 
                if (guide_hand != null)
                {
                    guide_hand.Dispose();
                    guide_hand = null;
                }
                guide_hand = UIPackage.CreateObject("Res_Common", "hand").asImage;
                guide_hand.rotation = 180f;
                guide_hand.SetPivot(0.5f, 0.5f);
                GRoot.inst.AddChild(guide_hand);
                GTween.To(btn_guide1.position + merger_list.position, btn_guide2.position, 2)
                    .OnUpdate(delegate (GTweener tweener)
                    {
                        if (guide_hand != null)
                        {
                            guide_hand.position = tweener.value.vec3 + new Vector3(50, 100, 0);
                        }
                    }).SetRepeat(-1);
            }
            else
            {
                if (guide_hand != null)
                {
                    guide_hand.Dispose();
                    guide_hand = null;
                }
            }
        });
    }

    /// <summary>
    /// Hosts a loaded prefab inside the button's "effect" graph through a GoWrapper, scaled 240
    /// times. The effect stays for the life of the button.
    /// </summary>
    void AddEffect(GButton btn, string effectPath)
    {
        GGraph graph = btn.GetChild("effect").asGraph;
        GameObject effect = GameObject.Instantiate(Resources.Load<GameObject>(effectPath));
        effect.transform.localPosition = Vector3.zero;
        GoWrapper wrapper = new GoWrapper(effect);
        wrapper.gameObject.transform.localScale = Vector3.one * 240;
        graph.SetNativeObject(wrapper);
    }

    /// <summary>
    /// Expects each slot key to hold "level#fire" with a leading integer. The item name is set to
    /// the key itself, so later code saves a slot by writing to its name. Level 0 shows the empty
    /// icon and hides the "math" child.
    /// </summary>
    void RenderListItemMerge(int index, GObject obj)
    {
        MainMergeItem btn = (MainMergeItem)obj;
        string gbtn_data = PlayerPrefs.GetString(DataEvents.Data_TL_ + index);

        string[] gbtn_splits = gbtn_data.Split('#');
        btn.name = DataEvents.Data_TL_ + index;
        btn.title = gbtn_splits[0];

        if (int.Parse(gbtn_splits[0]) > 0)
        {
            btn.icon = ResAddress.TL_icon + gbtn_splits[0];
            btn.GetChild("math").visible = true;
        }
        else
        {
            btn.icon = ResAddress.TL_icon + 0;
            btn.GetChild("math").visible = false;
        }


        btn.draggable = true;
        // Each render adds another drag-end handler to the shared drag agent. The handlers tell
        // themselves apart by comparing gbtn_name with their own slot.
        OnDargBtn(btn);
        OnSetBtn(btn);
        DragDropManager.inst.dragAgent.SetScale(1.2f, 1.2f);
    }
    /// <summary>
    /// Returns the index of the first empty slot (title "0"), or -1 when every slot is filled.
    /// </summary>
    public int isCheckPos()
    {
        for (int i = 0; i < merger_list.numItems; i++)
        {
            if (merger_list.GetChildAt(i).asButton.title == "0")
            {
                return i;
            }
        }

        return -1;
    }

    /// <summary>
    /// True while fewer slots than DataManager.FIRE_NUMBER show the fire marker.
    /// </summary>
    public bool isCheckFire()
    {
        int fire_num = 0;
        for (int i = 0; i < merger_list.numItems; i++)
        {
            if (merger_list.GetChildAt(i).asButton.GetChild("fire").visible)
            {
                fire_num++;
            }
        }
        return fire_num < DataManager.FIRE_NUMBER;
    }

    /// <summary>
    /// Picks the level the buy button offers and redraws the button. When the highest level is
    /// above 5, it tries levels from max-5 down to 2 and returns the first the player can afford.
    /// For example, with max 10 it tries 5, 4, 3, 2. Otherwise it falls back to max-7, with a floor
    /// of 1: max 10 gives 3, and max 6 gives 1. Shop prices are keyed by level plus 1000.
    /// </summary>
    public int GetBuyinfo()
    {
        int maxLevel = DataManager.GetMergeMax();

        BigInteger gold = BigInteger.Parse(DataManager.OnChangeGold(0));

        int canBuy = maxLevel - 5;
        if (canBuy > 0)
        {
            for (int level = maxLevel - 5; level > 1; level--)
            {
                int key = level + 1000;
                if (key >= 1001 && gold >= DataManager.OnGetTuoLuoBuyGold(key))
                {
                    btn_buy.title = MathChange.OnChangeGlodNumber(DataManager.OnGetTuoLuoBuyGold(key).ToString());
                    btn_buy.GetChild("title").visible = true;
                    btn_buy.GetChild("ads").visible = false;
                    btn_buy.icon = "ui://Res_Common/" + level;
                    return level;
                }
            }
        }
        // The fallback level is returned even when unaffordable; only the ads or title child is
        // swapped.
        int buy = maxLevel - 7 > 0 ? maxLevel - 7 : 1;
        if (gold < DataManager.OnGetTuoLuoBuyGold(buy + 1000))
        {
            btn_buy.GetChild("ads").visible = true;
            btn_buy.GetChild("title").visible = false;
        }
        else
        {
            btn_buy.GetChild("ads").visible = false;
            btn_buy.GetChild("title").visible = true;
        }
        btn_buy.title = MathChange.OnChangeGlodNumber(DataManager.OnGetTuoLuoBuyGold(buy + 1000).ToString());
        btn_buy.icon = "ui://Res_Common/" + buy;
        return buy;
    }

    /// <summary>
    /// Places a new slot at level `level`, or at GetBuyinfo's choice when level is negative. state
    /// selects the payment: 1 charges gold at the shop price and records the purchase count, 0 is
    /// free, and 2 charges `diamond`. Any other state, or too little money, does nothing. Only paid
    /// purchases can open the upgrade panel.
    /// </summary>
    public void BuyTuoLuo(int level, int state, int diamond)
    {
        AdsManager.Instance.Game_SendTestEvent("test2");
        int index = isCheckPos();
        if (index >= 0)
        {
            int _level = level < 0 ? GetBuyinfo() : level;
            BigInteger gold = BigInteger.Parse(DataManager.OnChangeGold(0));
            int value = _level + 1000;
            if (_level > 0)
            {
                bool isHaveMoney = false;
                if (state == 1 && gold >= DataManager.OnGetTuoLuoBuyGold(value))
                {
                    isHaveMoney = true;
                    BigInteger price = DataManager.OnGetTuoLuoBuyGold(value);
                    DataManager.OnUpdateTuoLuoBuyNumber(value);
                    // OnGetGold with a negative delta also calls GetBuyinfo, so the button shows
                    // the next offer after paying.
                    OnGetGold(-price);
                }
                else if (state == 0)
                {
                    isHaveMoney = true;
                }
                else if (state == 2 && DataManager.OnChangeDiamond(0) >= diamond)
                {
                    isHaveMoney = true;
                    OnGetDiamond(-diamond);
                }

                if (isHaveMoney)
                {
                    GButton gButton = merger_list.GetChildAt(index).asButton;

                    gButton.icon = ResAddress.TL_icon + _level;
                    gButton.title = _level.ToString();

                    gButton.GetChild("math").visible = true;
                    gButton.GetChild("fire").visible = false;
                    // New slots always start without fire.
                    PlayerPrefs.SetString(DataEvents.Data_TL_ + index, _level + "#" + 0);
 
                    if (state != 0)
                    {
                        OnShowUpgradeUI(gButton);
                    }
                }
            }
        }
        else
        {
            OnSendTipBoxUI("位置已满");
        }
    }

    /// <summary>
    /// Subtracts `blood` from the saved boss health and shows the remaining fraction. For example,
    /// 100 saved, 30 damage and a 200 total leave 70, so the fill is 0.35. Once the fraction drops
    /// below zero, the level advances and box diamonds are awarded. Every fifth level also writes a
    /// "1#1" record, and after five seconds InputManager.OnBossTuoLuo is called.
    /// </summary>
    public void OnUpdataBossBlood(float blood)
    {
        int level = PlayerPrefs.GetInt(DataEvents.Data_boss_level);
        contentPane.GetChild("txt_level").text = level.ToString();
        float data_blood = PlayerPrefs.GetFloat(DataEvents.Data_boss_blood) - blood;
        float _blood = data_blood / DataManager.OnGetBossTotalBlood(level);
        contentPane.GetChild("boss_blood").asImage.fillAmount = _blood;
        PlayerPrefs.SetFloat(DataEvents.Data_boss_blood, data_blood);
        if (_blood < 0)
        {
            Debug.Log("boss  die");
            if (level % 5 == 0)
            {
                PlayerPrefs.SetString(DataEvents.Data_today_level_ + level, "1#1");
            }
            PlayerPrefs.SetInt(DataEvents.Data_boss_level, level + 1);
            OnAniamDiamond();
            GTween.DelayedCall(5).OnComplete(delegate
            {
                InputManager.Instance.OnBossTuoLuo();
            });

        }
    }

    #region 监听金币 钻石变化更改UI
    /// <summary>
    /// Applies a gold delta through DataManager and shows the returned total. The scale animation
    /// plays only for gains, and the buy button is always refreshed because affordability may have
    /// changed.
    /// </summary>
    public void OnGetGold(BigInteger gold)
    {
        btn_gold.title = MathChange.OnChangeGlodNumber(DataManager.OnChangeGold(gold));
        if (gold > 0)
        {
            btn_gold.GetTransition("t_scale").Play();
        }
        GetBuyinfo();
    }

    /// <summary>
    /// Applies a diamond delta and redraws the counter; the box refresh uses a zero delta.
    /// </summary>
    public void OnGetDiamond(int diamond)
    {
        btn_diamond.title = DataManager.OnChangeDiamond(diamond).ToString();
        AddBoxDiamond(0);
    }
    #endregion

    #region 钻石 相关

    /// <summary>
    /// The box total is raised before the animation starts, and the moving icon from the boss bar
    /// to the box is purely visual.
    /// </summary>
    public void OnAniamDiamond()
    {
        AddBoxDiamond(DataManager.BOSS_DIE_DIAMOND);
        GComponent gComponent = UIPackage.CreateObject("Res_Common", "AnimDiamond").asCom;
        GRoot.inst.AddChild(gComponent);
        gComponent.position = InputManager.Instance.bossBarVec2;
        GTween.To(gComponent.position, btn_box.position, 1.5f).SetEase(EaseType.BounceOut).OnUpdate(
            delegate (GTweener tweener)
            {
                gComponent.position = tweener.value.vec2;
            }).OnComplete(delegate {
                gComponent.Dispose();
            });
    }

    /// <summary>
    /// Unlike the box reward, these diamonds are credited only when the flight to the diamond
    /// counter finishes.
    /// </summary>
    public void AddDiamondAnimaod(int addDiamond)
    {
        GComponent gComponent = UIPackage.CreateObject("Res_Common", "AnimDiamond").asCom;
        GRoot.inst.AddChild(gComponent);
        gComponent.position = new Vector3(GRoot.inst.width / 2, GRoot.inst.height / 2, 0);
        GTween.To(gComponent.position, btn_diamond.position, 1.5f).SetEase(EaseType.BounceOut).OnUpdate(
            delegate (GTweener tweener)
            {
                gComponent.position = tweener.value.vec2;
            }).OnComplete(delegate {
                gComponent.Dispose();
                OnGetDiamond(addDiamond);
            });
    }

    /// <summary>
    /// Box diamonds build up in PlayerPrefs. A total of zero or less hides the box and is not
    /// written back, so a zero delta is only a refresh.
    /// </summary>
    private void AddBoxDiamond(int addDiamond)
    {
        int boxDiamond = PlayerPrefs.GetInt(DataEvents.Data_boss_box_diamond) + addDiamond;
        Debug.Log("<color=red>boxDiamond==</color>" + boxDiamond);
        if (boxDiamond > 0)
        {
            btn_box.visible = true;
            btn_box.title = boxDiamond.ToString();
            PlayerPrefs.SetInt(DataEvents.Data_boss_box_diamond, boxDiamond);
        }
        else
        {
            btn_box.visible = false;
        }
    }
    #endregion

    /// <summary>
    /// The countdown and the auto-merge call run every frame, but OnAutoMerge acts only when its
    /// own gate is open. Once the time goes below zero, the run stops and the button transition
    /// plays backwards.
    /// </summary>
    protected override void OnUpdate()
    {
        if (isAutoMerge)
        {
            total_time -= Time.deltaTime;
            btn_auto.title = ((int)total_time + 1) + "s";
            OnAutoMerge();
            if (total_time < 0)
            {
                isAutoMerge = false;
                t_auto.PlayReverse(delegate
                {
                });
            }

        }
    }

    /// <summary>
    /// During a drag, lights the effect on every other slot with the same level as the dragged one.
    /// With isShow false it clears the effect on all slots.
    /// </summary>
    void isCheckCommentLevel(GButton gbtn, bool isShow)
    {
        for (int i = 0; i < merger_list.numItems; i++)
        {
            GButton sbtnData = merger_list.GetChildAt(i).asButton;
            if (isShow)
            {
                if (gbtn !=null && sbtnData.title == gbtn.title && gbtn.name != sbtnData.name)
                {
                    sbtnData.GetChild("effect_comment").visible = true;
                }
            }
            else
            {
                sbtnData.GetChild("effect_comment").visible = false;
            }
        }
    }

    /// <summary>
    /// 拖动按钮
    /// </summary>
    /// <param name="gbtn"></param>
    void OnDargBtn(GButton gbtn)
    {

        // The default drag is cancelled and a DragDropManager drag is started instead, with the
        // icon URL as drop data. The drop handler copies that URL into an empty target.
        gbtn.onDragStart.Add((context) =>
        {
            if (gbtn.icon != null)
            {
                gbtnItem = (MainMergeItem)gbtn;
                merge_state = TuoLuoState.START;
                InputManager.Instance.drag_level = gbtn.title;
                InputManager.Instance.drag_name = gbtn.name;
                context.PreventDefault();

                DragDropManager.inst.StartDrag(gbtn, gbtn.icon, gbtn.icon, (int)context.data);
                DragDropManager.inst.dragAgent.position += new Vector3(10, 0, 0);
                gbtn.GetChild("icon").alpha = 0.4f;


                // Level-0 slots can still be dragged, but they do not pulse the delete button or
                // highlight matches, and the drop handler ignores them.
                if (gbtn.title !="0")
                {
                    t_btn_del.Play();
                    t_btn_del.SetAutoPlay(true, -1, 0f);
                    isCheckCommentLevel(gbtn, true);
                }
                gbtn_name = gbtn.name;
                gbtn_level = gbtn.title;
                gbtn_fire = gbtn.GetChild("fire").visible ? "1" : "0";

                if (!gbtn.GetChild("fire").visible)
                {
                    isDragHave = true;
                }

            }
        });
        // Restores the visuals, then acts only in the handler of the dragged slot. It uses the
        // merge_state the drop handler set: NULL, MERGE and DELETE empty the source, MAX keeps it,
        // EXCHANGE gives it the target's previous level, and FIRE marks it as firing.
        DragDropManager.inst.dragAgent.onDragEnd.Add((context) =>
        {
            t_btn_del.Stop();
            t_btn_del.SetAutoPlay(false, 1, 0f);
            btn_del.alpha = 0.5f;
            gbtn.GetChild("icon").alpha = 1f;
            if (gbtn_name == gbtn.name)
            {
                if (merge_state == TuoLuoState.NULL || merge_state == TuoLuoState.MERGE || merge_state == TuoLuoState.DELETE)
                {
                    DelBtnInfo(gbtn);
                    Debug.Log("删除自己==" + gbtn.name + "    " + merge_state);
                }
                else if (merge_state == TuoLuoState.MAX)
                {
                    Debug.Log("达到最大值");
                    gbtn.GetChild("icon").alpha = 1f;
                }
                else if (merge_state == TuoLuoState.EXCHANGE)
                {
                    Debug.Log("互换位置");

                    gbtn.icon = ResAddress.TL_icon + sbtn_level;
                    gbtn.title = sbtn_level;
                    // The saved string includes the target's old fire flag, but only the icon and
                    // title are updated on screen here.
                    PlayerPrefs.SetString(gbtn_name, sbtn_level + "#" + sbtn_fire);
                }
                else if (merge_state == TuoLuoState.FIRE)
                {
                    ((MainMergeItem)gbtn).OnSetFire(true);
                }
                isCheckCommentLevel(gbtn,false);
                // Until the merge guide is done, a drag that did not merge shows the merge hint
                // again.
                if (PlayerPrefs.GetInt("Data_guide_merge1") == 0)
                {
                    guideMerge();
                }
            }
        });
    }

    /// <summary>
    /// Empties a slot on screen and saves "0#0" under its name.
    /// </summary>
    private void DelBtnInfo(GButton atBtn)
    {
        atBtn.icon = ResAddress.TL_icon + 0;
        atBtn.title = 0.ToString();
        atBtn.GetChild("math").visible = false;
        atBtn.GetChild("icon").alpha = 1f;
        atBtn.GetChild("fire").visible = false;
        PlayerPrefs.SetString(atBtn.name, "0#0");
    }

    /// <summary>
    /// Offers the upgrade panel only below the maximum level and once game_Time has reached
    /// SHOW_FULL_ADS_TIME. The slot is stored for UpgradeTuoLuolevel.
    /// </summary>
    public void OnShowUpgradeUI(GButton _atbtn)
    {
        if (int.Parse(_atbtn.title) < DataManager.TUOLUO_MAX_LEVEL)
        {
            if (InputManager.Instance.game_Time >= DataManager.SHOW_FULL_ADS_TIME)
            {
                at_upgrade_merge_btn = _atbtn;
                ToOtherPanel(UIPanelType.UpgradeUI);
            }
        }
    }

    /// <summary>
    /// 设置btn
    /// </summary>
    /// <param name="sbtn"></param>
    private void OnSetBtn(GButton sbtn)
    {
        // Drop handler for slots and the delete and fire buttons. Returns early for a level-0
        // source or a drop on itself. Otherwise it sets merge_state and changes the target; the
        // source is changed afterwards by the drag-end handler.
        sbtn.onDrop.Add((context) =>
        {
            sbtn_name = sbtn.name;
            Debug.Log("sbtn_name=========" + sbtn_name);
            if (gbtn_level == "0" || sbtn_name == gbtn_name)
            {
                return;
            }

            // Selling pays half the configured gold for the level, using integer division. For
            // example, level 3 reads key 1003, and a Gold of 101 pays 50. The effect object is
            // destroyed after two seconds.
            if (sbtn_name == "btn_del")
            {
                merge_state = TuoLuoState.DELETE;
                Debug.Log("分解得到金币==" + gbtn_level);
                GGraph graph = sbtn.GetChild("effect").asGraph;
                GameObject effect = GameObject.Instantiate(Resources.Load<GameObject>(ResPath.jinbihuishou));
                effect.transform.localPosition = Vector3.zero;
                GoWrapper wrapper = new GoWrapper(effect);
                wrapper.gameObject.transform.localScale = Vector3.one * 60;
                graph.SetNativeObject(wrapper);
                GameObject.Destroy(wrapper.gameObject, 2);

                int data_level = 1000 + int.Parse(gbtn_level);
                int gold = DataManager.cfg_tuoluobase[data_level].Gold / 2;
                OnGetGold(gold);
                return;
            }
            else if (sbtn_name == "btn_fire")
            {
                merge_state = TuoLuoState.FIRE;
                // The key written here is the fire button's own name. The slot's own fire marker
                // is set later by the drag-end handler.
                PlayerPrefs.SetString(sbtn_name, gbtn_level + "#" + 1);
                if (PlayerPrefs.GetInt("Data_guide_darg1") == 0 && guide_hand != null)
                {
                    guide_hand.Dispose();
                    guide_hand = null;
                    PlayerPrefs.SetInt("Data_guide_darg1", 1);
                }
                return;
            }

            sbtnItem = (MainMergeItem)sbtn;

            sbtn_level = sbtn.title;
            sbtn_fire = sbtn.GetChild("fire").visible ? "1" : "0";

            Debug.Log("接受的物体==" + sbtn_name + "  " + sbtn_level + "   sbtn_fire=" + sbtn_fire);

            // Moving to an empty slot copies the icon, level and fire flag. The target also takes
            // the source's last move time as its jump time.
            if (sbtn_level == "0")
            {
                merge_state = TuoLuoState.NULL;
                sbtn.icon = (string)context.data;
                sbtn.title = gbtn_level;
                sbtn.GetChild("math").visible = true;
                Debug.Log("赋值成功====" + gbtn_fire);
                sbtn.GetChild("icon").alpha = 1f;
                PlayerPrefs.SetString(sbtn_name, gbtn_level + "#" + gbtn_fire);
                //上一次移动时间
                sbtnItem.jumpTime = gbtnItem.lastTime;

                Debug.Log("<color=green>对为空 直接赋值 = </color>" + sbtn_name + " " + PlayerPrefs.GetString(sbtn_name));
            }
            else if (gbtn_level == sbtn_level)
            {
                // Equal levels at the maximum set MAX, so nothing changes on either slot.
                if (int.Parse(sbtn_level) >= DataManager.TUOLUO_MAX_LEVEL)
                {
                    merge_state = TuoLuoState.MAX;
                    Debug.Log("已经达到最高等级");
                }
                else
                {
                    merge_state = TuoLuoState.MERGE;
                    Transition t_merge = merge_anim.GetTransition("t_merge");
                    merge_anim.GetChild("left").asLoader.url = ResAddress.TL_icon + sbtn_level;
                    merge_anim.GetChild("right").asLoader.url = ResAddress.TL_icon + sbtn_level;
                    merge_anim.visible = true;
                    merge_anim.position = merger_list.position + sbtn.position + new Vector3(100, 50, 0);
                    // The upgrade happens when the merge transition ends. The drag-end handler has
                    // already emptied the source by then. The merged slot always loses its fire
                    // flag ("#0").
                    t_merge.Play(delegate
                    {
                        int maxNum = int.Parse(sbtn_level) + 1;
                        sbtn_level = maxNum.ToString();
                        sbtn.GetChild("icon").alpha = 1f;
                        sbtn.icon = ResAddress.TL_icon + sbtn_level;
                        sbtn.title = sbtn_level;
                        PlayerPrefs.SetString(sbtn_name, sbtn_level + "#0");
                        Debug.Log("升级成功");
                        merge_anim.visible = false;
                        OnUpdateMax(int.Parse(sbtn_level));
                        GGraph graph = sbtn.GetChild("effect").asGraph;
                        GameObject effect = GameObject.Instantiate(Resources.Load<GameObject>(ResPath.hecheng));
                        GoWrapper wrapper = new GoWrapper(effect);
                        wrapper.gameObject.transform.localScale = Vector3.one * 60;
                        graph.SetNativeObject(wrapper);
                        GameObject.Destroy(wrapper.gameObject, 2);
                        OnDataHeCheng();
                        OnShowUpgradeUI(sbtn);
                        // The first merge completes the merge guide and removes its hand, then
                        // GuideBaseLayer moves on to the next step that has not been shown.
                        if (PlayerPrefs.GetInt("Data_guide_merge1") == 0)
                        {
                            if (guide_hand != null)
                            {
                                guide_hand.Dispose();
                                guide_hand = null;
                            }
                            PlayerPrefs.SetInt("Data_guide_merge1", 1);
                            
                        }
                        GuideBaseLayer();
                        if (int.Parse(sbtn_level) == 5)
                        {
                            GuideBaseLayer();
                        }
                    });

                }
            }
            else
            {
                // Different levels swap: the target takes the source's level and fire flag now,
                // and the drag-end handler gives the source the values saved in sbtn_level and
                // sbtn_fire.
                merge_state = TuoLuoState.EXCHANGE;
                Debug.Log("  有了  但是不一样  切换位置  ");
                sbtn.icon = ResAddress.TL_icon + gbtn_level;
                sbtn.title = gbtn_level;
                sbtn.GetChild("icon").alpha = 1f;
                PlayerPrefs.SetString(sbtn_name, gbtn_level + "#" + gbtn_fire);
            }
        });
    }
    /// <summary>
    /// The daily merge task is stored as "goal#count", and the second field goes up by one. For
    /// example, "5#2" becomes "5#3"; the value must contain a "#".
    /// </summary>
    void OnDataHeCheng()
    {
        string gbtn_today_task = PlayerPrefs.GetString(DataEvents.Data_today_task_hc);
        string[] task_splits = gbtn_today_task.Split('#');
        int total_num = int.Parse(task_splits[1]) + 1;
        PlayerPrefs.SetString(DataEvents.Data_today_task_hc, task_splits[0] + "#" + total_num);
    }

    /// <summary>
    /// The fire event sets FIRE as the drag outcome, so the drag-end handler marks the source as
    /// firing.
    /// </summary>
    void OnFinishFire()
    {
        merge_state = TuoLuoState.FIRE;
    }
    /// <summary>
    /// Each expression reads the title before it is changed on the last line, so all of them use
    /// the old level. For example, title "4" saves "5#0", shows icon 5 and ends with title "5".
    /// </summary>
    void UpgradeTuoLuolevel()
    {
        Debug.Log("升级成功====" +at_upgrade_merge_btn.name + "   level= " + (int.Parse(at_upgrade_merge_btn.title) + 1));
        PlayerPrefs.SetString(at_upgrade_merge_btn.name, (int.Parse(at_upgrade_merge_btn.title) + 1) + "#0");
        at_upgrade_merge_btn.icon = ResAddress.TL_icon + (int.Parse(at_upgrade_merge_btn.title) + 1);
        at_upgrade_merge_btn.title = (int.Parse(at_upgrade_merge_btn.title) + 1).ToString();
        at_upgrade_merge_btn.GetTransition("t_upgrade").Play();
    }

    /// <summary>
    /// Keeps the highest level ever merged; guide step 4 reads this value.
    /// </summary>
    void OnUpdateMax(int level)
    {
        int max = PlayerPrefs.GetInt(DataEvents.Data_Tl_Merge_Max);
        if (level > max)
        {
            PlayerPrefs.SetInt(DataEvents.Data_Tl_Merge_Max, level);
        }
    }
    
    /// <summary>
    /// Sends the first slot that is occupied and not yet firing. The icon flies to the fire button
    /// with a random offset of about ±80. When it lands, the slot is saved as "level#1" and marked
    /// firing. A ray is then cast from that point into the scene. FairyGUI's global y runs downward
    /// while Unity screen y runs upward, hence the flip. The ray is cast only while fewer than
    /// FIRE_NUMBER slots fire, and a send is attempted at most once every two seconds.
    /// </summary>
    void OnAutoFire()
    {
        if (isAutoFire && isCheckFire())
        {
            isAutoFire = false;
            for (int i = 0; i < merger_list.numItems; i++)
            {
                GButton gbtn = merger_list.GetChildAt(i).asButton;
                if (!gbtn.GetChild("fire").visible && int.Parse(gbtn.title) > 0)
                {
                    GLoader fireLoader = contentPane.GetChild("fire_icon").asLoader;
                    fireLoader.visible = true;
                    fireLoader.url = gbtn.icon;
                    fireLoader.position = merger_list.position + gbtn.position + new Vector3(80, 90, 0);
                    Vector3 targetPos = contentPane.GetChild("btn_fire").position + new Vector3(Random.Range(-80, 80), Random.Range(-80, 80), 0);
                    GTween.To(fireLoader.position, targetPos, 0.7f).OnUpdate(delegate (GTweener tweener)
                    {
                        fireLoader.position = tweener.value.vec3;
                    }).OnComplete(delegate
                    {
                        fireLoader.visible = false;
                        PlayerPrefs.SetString(gbtn.name, gbtn.title + "#" + 1);
                        ((MainMergeItem)gbtn).OnSetFire(true);
                        RaycastHit hit;
                        Vector2 point = GRoot.inst.LocalToGlobal(targetPos);
                        point.y = Screen.height - point.y;
                        if (Physics.Raycast(Camera.main.ScreenPointToRay(point), out hit))
                        {
                            // The direction goes from the slot to the target on the XZ plane,
                            // built from the UI x and y.
                            Vector3 direction = new Vector3(targetPos.x, 0, targetPos.y) - new Vector3(gbtn.position.x, 0, gbtn.position.y);
                            InputManager.Instance.OnAutoFire(hit.point, direction, gbtn.title, gbtn.name);
                        }
                    });
                    break;
                }
            }
            GTween.DelayedCall(2).OnComplete(delegate
            {
                isAutoFire = true;
            });
        }
    }
    /// <summary>
    /// Each cycle first tries an auto-fire, then looks for two slots of equal non-zero level. The
    /// double loop keeps the last match. For example, levels [2,3,2,3] yield pairs (0,2), (1,3),
    /// (2,0) and (3,1), so slot 3 merges into slot 1. A pair at the maximum level, or no pair,
    /// reopens the gate at once.
    /// </summary>
    void OnAutoMerge()
    {
        if (isAutoComplete)
        {
            OnAutoFire();
            isAutoComplete = false;


            GButton gObj = null;
            GButton sObj = null;

            for (int i = 0; i < merger_list.numItems; i++)
            {
                for (int j = 0; j < merger_list.numItems; j++)
                {
                    GButton gBotton = merger_list.GetChildAt(i).asButton;
                    GButton sBotton = merger_list.GetChildAt(j).asButton;
                    if (gBotton.title == sBotton.title && gBotton.title != "0" && i != j)
                    {
                        gObj = gBotton;
                        sObj = sBotton;
                    }
                }
            }
            if (gObj == null || sObj == null || int.Parse(sObj.title) >= DataManager.TUOLUO_MAX_LEVEL)
            {
                isAutoComplete = true;
            }
            else
            {
                GLoader autoLoader = contentPane.GetChild("auto_icon").asLoader;
                autoLoader.visible = true;
                autoLoader.url = gObj.icon;
                gObj.GetChild("icon").alpha = 0.4f;
                autoLoader.position = merger_list.position + gObj.position + new Vector3(80, 50, 0);
                Vector3 target_pos = merger_list.position + sObj.position + new Vector3(80, 50, 0);
                // On landing, the target rises one level with fire cleared and the source is
                // emptied. The highest level, the daily count, the effect and the sound are
                // updated as in a manual merge.
                GTween.To(autoLoader.position, target_pos, 0.7f).OnUpdate(delegate (GTweener tweener)
                {
                    autoLoader.position = tweener.value.vec3;
                }).OnComplete(delegate
                {
                    autoLoader.visible = false;
                    int maxLevel = int.Parse(sObj.title) + 1;
                    sObj.title = maxLevel.ToString();
                    sObj.icon = ResAddress.TL_icon + maxLevel;
                    PlayerPrefs.SetString(sObj.name, maxLevel + "#0");

                    DelBtnInfo(gObj);
                    OnUpdateMax(maxLevel);
                    GGraph graph = sObj.GetChild("effect").asGraph;
                    GameObject effect = GameObject.Instantiate(Resources.Load<GameObject>(ResPath.hecheng));
                    GoWrapper wrapper = new GoWrapper(effect);
                    wrapper.gameObject.transform.localScale = Vector3.one * 60;
                    graph.SetNativeObject(wrapper);
                    GameObject.Destroy(wrapper.gameObject, 2);
                    OnDataHeCheng();

                    NAudioClip audio_merge = (NAudioClip)UIPackage.GetItemAssetByURL("ui://AudioClips/mergeClip");
                    GRoot.inst.PlayOneShotSound(audio_merge.nativeClip);
                });
                // The gate reopens after one second, so at most one auto-merge starts per second.
                GTween.DelayedCall(1).OnComplete(delegate
                {
                    isAutoComplete = true;
                });
            }
        }
    }


    /// <summary>
    /// Removes the fire listener only if the event table still has that event.
    /// </summary>
    protected override void OnHide()
    {
        if (Messenger.eventTable.ContainsKey(DataEvents.Event_IsFire))
        {
            Messenger.RemoveListener(DataEvents.Event_IsFire, OnFinishFire);
        }
    }

}
