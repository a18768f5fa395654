/// <summary>
/// Keys for UIManager.UIPanelDict; BasePanel.ToOtherPanel treats MainUI as closing the open panel.
/// </summary>
public enum UIPanelType
{
    MainUI,
    SetUI,
    ShopUI,
    AutoUI,
    RankUI,
    OfflineUI,
    MainBoxUI,
    UpgradeUI,
}
