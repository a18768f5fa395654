/*
 * Full-screen guide overlay that copies a target button's look into a loader placed over it. It
 * waits for the player to click the real button, which records the step in PlayerPrefs. After 0.7
 * s, a hand on the side chosen by GuidePos starts bouncing. ConstructFromXML binds the loader, so
 * it must run before OnGuideBtn; UIManager.OnOpenGuide creates the overlay and calls it.
 */
using UnityEngine;
using FairyGUI;

public class GuideLayerUI : GComponent
{
    private GLoader gcom_guide;
    GButton guide_btn;
    public override void ConstructFromXML(FairyGUI.Utils.XML cxml)
    {
        gcom_guide = GetChild("guide_load").asLoader;
    }
    public void OnGuideBtn(GButton btn,bool ishave, GuidePos enumpos,string Data)
    {
      // Title and icon are copied only when not null, otherwise the resource's own values stay.
      gcom_guide.url = btn.resourceURL;
      if (btn.title != null)
          gcom_guide.component.asButton.title = btn.title;
      if (btn.icon != null)
          gcom_guide.component.asButton.icon = btn.icon;
        // With ishave false the copy is hidden, but the click handler and the hand are still set
        // up.
        gcom_guide.visible = ishave;
        gcom_guide.position = btn.position;
        guide_btn = btn;
        // Clicking the real button stores 1 under the key Data, removes this handler and disposes
        // this overlay.
        EventCallback1 onGuideClick = null;
        // Assigned after its declaration so the lambda can name itself when removing from onClick.
        onGuideClick = (context)=> 
        {
            Debug.Log("btn name = " + guide_btn.name + "    DataName = " + Data);
            PlayerPrefs.SetInt(Data, 1);
            MainPanel.Instace.GuideBaseLayer();
            btn.onClick.Remove(onGuideClick);
            Dispose();
        };
        btn.onClick.Add(onGuideClick);
        GTween.DelayedCall(0.7f).OnComplete(() =>
        {
            if (enumpos == GuidePos.Up)
            {
                // Up and Down move the hand 50 units along y, Right and Left along x;
                // SetRepeat(-1, true) swings it back and forth without end.
                GetChild("up_hand").visible = true;
                float pos_y = GetChild("up_hand").position.y;
                GetChild("up_hand").TweenMoveY(pos_y+50, 0.5f).SetRepeat(-1, true);
            }
            else if (enumpos == GuidePos.Down)
            {
                GetChild("down_hand").visible = true;
                float pos_y = GetChild("down_hand").position.y;
                GetChild("down_hand").TweenMoveY(pos_y-50, 0.5f).SetRepeat(-1, true);
            }
            else if (enumpos == GuidePos.Right)
            {
                GetChild("right_hand").visible = true;
                float pos_x = GetChild("right_hand").position.x;
                GetChild("right_hand").TweenMoveX(pos_x+50, 0.5f).SetRepeat(-1, true);
            }
            else if (enumpos == GuidePos.Left)
            {
                GetChild("left_hand").visible = true;
                float pos_x = GetChild("left_hand").position.x;
                GetChild("left_hand").TweenMoveX(pos_x-50, 0.5f).SetRepeat(-1, true);
            }
        });
    }


    protected override void OnUpdate()
    {
        // Pressing P re-snaps the copy to the button's current position.
        if (Input.GetKeyDown(KeyCode.P))
        {
            gcom_guide.position = guide_btn.position;
            Debug.Log("pso");
        }
    }
}
