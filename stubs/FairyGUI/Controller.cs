// Stand-in for FairyGUI.Controller (FairyGUI UI library): a named page switch; pages change nothing else here.
namespace FairyGUI
{
    public class Controller
    {
        public string name;
        public int pageCount, selectedIndex;
    }
}
