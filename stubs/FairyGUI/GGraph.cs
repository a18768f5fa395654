// Stand-in for FairyGUI.GGraph (FairyGUI UI library): a placeholder that can hold a wrapped GameObject.
namespace FairyGUI
{
    public class GGraph : GObject
    {
        GoWrapper _native;
        public void SetNativeObject(GoWrapper obj) => _native = obj;
    }
}
