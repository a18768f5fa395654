// Stand-in for FairyGUI.GImage (FairyGUI UI library): an image item; only its fill amount is kept.
namespace FairyGUI
{
    public class GImage : GObject
    {
        public float fillAmount = 1;
    }
}
