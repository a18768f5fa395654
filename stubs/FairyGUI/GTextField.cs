// Stand-in for FairyGUI.GTextField (FairyGUI UI library): keeps its text.
namespace FairyGUI
{
    public class GTextField : GObject
    {
        public override string text { get; set; }
    }
}
