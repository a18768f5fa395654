// Stand-in for FairyGUI.Utils.XML (FairyGUI UI library): views are JSON here, so ConstructFromXML gets null.
namespace FairyGUI.Utils
{
    public class XML { }
}
