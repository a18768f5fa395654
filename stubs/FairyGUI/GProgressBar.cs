// Stand-in for FairyGUI.GProgressBar (FairyGUI UI library): keeps its value (0..max).
namespace FairyGUI
{
    public class GProgressBar : GComponent
    {
        public double value, max = 100;
    }
}
