/*
 * Owns the game's FairyGUI panels. It registers the tip box and guide layer packages on
 * construction and builds the main-scene panels into UIPanelDict keyed by UIPanelType. It also
 * keeps a stack of modal masks. MainUIManager and GameUIManager dispose existing panels before
 * switching mode, and MainUIManager then shows the main panel. OnOpenGuide lays a guide overlay
 * over a button and animates a highlight window onto it.
 */
using System.Collections.Generic;
using UnityEngine;
using FairyGUI;

public class UIManager
{
    public bool IsGameUIManager;

    public Dictionary<UIPanelType, BasePanel> UIPanelDict;
    public List<GComponent> PanelMasks = new List<GComponent>();
    public UIPanelType currentGamePanel;
    public UIManager()
    {
        UIPanelDict = new Dictionary<UIPanelType, BasePanel>();
        loadTipBoxUI();
        loadGuideLayer();
    }

    void loadTipBoxUI()
    {
        UIPackage.AddPackage("UI/TipBoxUI");
        UIObjectFactory.SetPackageItemExtension("ui://TipBoxUI/Main", typeof(TipBoxUI));
    }

    void loadGuideLayer()
    {
        // Registering the extension makes CreateObject for this item return a GuideLayerUI, which
        // the cast in OnOpenGuide relies on.
        UIPackage.AddPackage("UI/GuideLayerUI");
        UIObjectFactory.SetPackageItemExtension("ui://GuideLayerUI/Main", typeof(GuideLayerUI));
    }
    public void OnOpenGuide(GButton guideBtn,bool ishave,GuidePos enumpos,string Data)
    {
       
     var  guide_com  = (GuideLayerUI)UIPackage.CreateObject("GuideLayerUI", "Main");
        guide_com.SetSize(GRoot.inst.width, GRoot.inst.height);
        guide_com.AddRelation(GRoot.inst, RelationType.Size);
        GRoot.inst.AddChild(guide_com);
        guide_com.OnGuideBtn(guideBtn, ishave, enumpos, Data);
        // Button bounds in overlay coordinates; the window becomes 80% of that size, so 200x100
        // gives 160x80, and moves to the button's corner over 0.5 s.
        var rect = guideBtn.TransformRect(new Rect(Vector2.zero, guideBtn.size), guide_com);
       var  com = guide_com.GetChild("window");
        com.size = new Vector2((int)rect.size.x, (int)rect.size.y)*0.8f;
        com.TweenMove(new Vector2((int)rect.position.x, (int)rect.position.y), 0.5f);
        // Order 10 keeps the guide above masks, which use 2.
        guide_com.sortingOrder = 10;
    }

    public void ClearDict()
    {
        foreach (var item in UIPanelDict)
        {
            item.Value.Dispose();
        }
        UIPanelDict.Clear();
    }
    public void MainUIManager()
    {
        IsGameUIManager = false;
        // Needed on repeat calls because Dictionary.Add throws on a key already present.
        if (UIPanelDict.Count != 0)
        {
            ClearDict();
        }
        //创建各个面板
        UIPanelDict.Add(UIPanelType.MainUI, new MainPanel("MainUI", UIPanelType.MainUI, this));
        UIPanelDict.Add(UIPanelType.SetUI, new SetPanel("SetUI", UIPanelType.SetUI, this));
        UIPanelDict.Add(UIPanelType.ShopUI, new ShopPanel("ShopUI", UIPanelType.ShopUI, this));
        UIPanelDict.Add(UIPanelType.AutoUI, new AutoUI("AutoUI", UIPanelType.AutoUI, this));
        UIPanelDict.Add(UIPanelType.RankUI, new RankUI("RankUI", UIPanelType.RankUI, this));
        UIPanelDict.Add(UIPanelType.OfflineUI, new OfflineUI("OfflineUI", UIPanelType.OfflineUI, this));
        UIPanelDict.Add(UIPanelType.MainBoxUI, new MainBoxUI("MainBoxUI", UIPanelType.MainBoxUI, this));
        UIPanelDict.Add(UIPanelType.UpgradeUI, new UpgradeUI("UpgradeUI", UIPanelType.UpgradeUI, this));

        // Only the main panel is shown; the others wait in the dictionary.
        UIPanelDict[UIPanelType.MainUI].Show();
    }

    public void GameUIManager()
    {
        IsGameUIManager = true;
        if (UIPanelDict.Count != 0)
        {
            ClearDict();
        }
        
    }

    /// <summary>
    /// true pushes a full-screen mask at order 2; false disposes the newest one and does nothing
    /// when none are open.
    /// </summary>
    public void OnPanelMask(bool isShow)
    {
        if (isShow)
        {
            GComponent mask = UIPackage.CreateObject("Res_Common", "MaskPanel").asCom;
            mask.MakeFullScreen();
            mask.sortingOrder = 2;
            GRoot.inst.AddChild(mask);
            PanelMasks.Add(mask);
        }
        else
        {
            if (PanelMasks.Count > 0)
            {
                PanelMasks[PanelMasks.Count - 1].Dispose();
                PanelMasks.Remove(PanelMasks[PanelMasks.Count - 1]);
            }
        }
            
    }
}
