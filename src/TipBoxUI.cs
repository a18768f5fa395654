/*
 * Toast component that centers itself on the root view when built, plays its t_noads transition
 * and disposes itself when that finishes.
 */
using FairyGUI;
using UnityEngine;

public class TipBoxUI : GComponent
{
    public override void ConstructFromXML(FairyGUI.Utils.XML cxml)
    {
        base.ConstructFromXML(cxml);

        position = new Vector3( (GRoot.inst.width  - this.width  )/2, (GRoot.inst.height - this.height )/2, -1000);

        GetTransition("t_noads").Play(() =>
        {
            Dispose();
        });
    }
}
