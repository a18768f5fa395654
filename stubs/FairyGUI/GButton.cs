// Stand-in for FairyGUI.GButton (FairyGUI UI library): title and icon go to its "title" and "icon" children.
namespace FairyGUI
{
    public enum ButtonMode { Common, Check }

    public class GButton : GComponent
    {
        string _title, _icon;
        public ButtonMode mode;
        // Setting it in code raises nothing; a click on a check-mode button toggles it and raises onChanged.
        public bool selected;

        public string title
        {
            get => _title;
            set { _title = value; var t = GetChild("title"); if (t != null) t.text = value; }
        }

        public override string text { get => title; set => title = value; }

        public override string icon
        {
            get => _icon;
            set { _icon = value; var t = GetChild("icon"); if (t != null) t.icon = value; }
        }
    }
}
