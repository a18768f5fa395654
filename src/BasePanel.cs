/*
 * A FairyGUI window whose content is the "Main" component of the package loaded from
 * UI/<packageName>, and which subclasses finish in OnInitPannel. The constructor only registers
 * the package; OnInit, which Window runs before its first showing, builds the content and then
 * calls the subclass. Other panels are looked up in the UIManager's dictionary and shown at
 * sorting order 3 above the mask, and ToCloseUI hides the panel and lowers the mask again.
 */
using FairyGUI;

/// <summary>
/// 面板基类: a window built from the "Main" component of its package. Popups open above a mask.
/// </summary>
public abstract class BasePanel : Window
{
    protected UIManager _uiManager;
    protected string packageName;

    public BasePanel(string packageName, UIPanelType uiPanelType, UIManager uiManager)
    {
        UIPackage.AddPackage("UI/" + packageName);
        name = packageName;
        this.packageName = packageName;
        _uiManager = uiManager;
    }

    protected override void OnInit()
    {
        contentPane = UIPackage.CreateObject(packageName, "Main").asCom;
        OnInitPannel();
    }

    protected abstract void OnInitPannel();

    /// <summary>
    /// MainUI means going back, so this panel closes; any other type opens on top, and this panel
    /// stays shown underneath it.
    /// </summary>
    public void ToOtherPanel(UIPanelType type)
    {
        if (type == UIPanelType.MainUI)
        {
            ToCloseUI();
            return;
        }
        _uiManager.OnPanelMask(true);
        BasePanel panel = _uiManager.UIPanelDict[type];
        panel.sortingOrder = 3;
        panel.Show();
    }

    /// <summary>
    /// The mask is lowered only when this panel was showing, so calling it again does nothing.
    /// </summary>
    public void ToCloseUI()
    {
        if (isShowing)
        {
            Hide();
            _uiManager.OnPanelMask(false);
        }
    }

    /// <summary>
    /// The content grows from 0.8 to full size over 0.2 seconds, scaled about its centre.
    /// </summary>
    public void OnScaleShow()
    {
        contentPane.SetPivot(0.5f, 0.5f);
        GTween.To(0.8f, 1f, 0.2f).OnUpdate((tweener) =>
        {
            contentPane.SetScale(tweener.value.x, tweener.value.x);
        });
    }

    public void OnSendTipBoxUI(string text)
    {
        GComponent tip = UIPackage.CreateObject("TipBoxUI", "Main").asCom;
        tip.GetChild("title").text = text;
        // Order 10 puts the tip above panels opened at order 3.
        tip.sortingOrder = 10;
        GRoot.inst.AddChild(tip);
    }
}
