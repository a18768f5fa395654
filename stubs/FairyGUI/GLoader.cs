// Stand-in for FairyGUI.GLoader (FairyGUI UI library): shows a url; a component item's url gives an instance in `component`.
namespace FairyGUI
{
    public class GLoader : GObject
    {
        string _url;
        public GComponent component { get; private set; }

        public string url
        {
            get => _url;
            set
            {
                if (_url == value) return;
                _url = value;
                component?.Dispose();
                component = UIPackage.IsComponentURL(value) ? UIPackage.CreateObjectFromURL(value).asCom : null;
            }
        }

        public override string icon { get => url; set => url = value; }
    }
}
