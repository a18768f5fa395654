/*
 * A merge slot button with a hint effect and a "fire" marker whose state is saved in PlayerPrefs
 * under the button's name as "title#1" or "title#0". OnSetFire saves the state and starts a
 * JUMP_MONEY_TIME countdown. While the title isn't "0", OnJumpMoney runs each frame, hiding the
 * marker and saving "#0" once time runs out or the saved flag is 0 or missing.
 */
using UnityEngine;
using FairyGUI;

public class MainMergeItem : GButton
{
    public float jumpTime;
    public float lastTime;
    public GGraph graph;
    public override void ConstructFromXML(FairyGUI.Utils.XML xml)
    {
        base.ConstructFromXML(xml);
        //初始化
        jumpTime = 0;
        //初始化提示
        graph = GetChild("effect_comment").asGraph;

        // The hint prefab is wrapped in a GoWrapper, scaled by 240 and placed into the
        // effect_comment graph, which starts hidden.
        var tishi = GameObject.Instantiate(Resources.Load<GameObject>(ResPath.hengcheng_tishi));
        tishi.transform.localPosition = Vector3.zero;
        GoWrapper goWrapper = new GoWrapper(tishi);
        goWrapper.gameObject.transform.localScale = Vector3.one *240;
        graph.SetNativeObject(goWrapper);
        graph.visible = false;
    }
    /// <summary>
    /// 是否显示火焰
    /// </summary>
    /// <param name="_isfire"></param>
    public void OnSetFire(bool _isfire)
    {

        PlayerPrefs.SetString(this.name,this.title+(_isfire ? "#1" : "#0"));
        GetChild("fire").visible = _isfire;
      
        jumpTime = DataManager.JUMP_MONEY_TIME;
    }
    protected override void OnUpdate()
    {
        if (this.title != "0")
        {
            OnJumpMoney();
        }
    }
    /// <summary>
    /// 跳动钱币
    /// </summary>
    public void OnJumpMoney()
    {
        jumpTime -= Time.deltaTime;
        // lastTime keeps the countdown after this frame's subtraction.
        lastTime = jumpTime;
        string[] jumpdata = PlayerPrefs.GetString(this.name).Split('#');
        // A saved "5#1" with time left keeps the marker; once time is up it is rewritten as "5#0".
        if (jumpTime <= 0 || jumpdata.Length < 2 || jumpdata[1]=="0")
        {
            jumpTime = 0;
            GetChild("fire").visible = false;
            PlayerPrefs.SetString(this.name, this.title+"#0");
        }
        else
        {
            GetChild("fire").visible = true;
        }
    }

}
