// Stand-in for FairyGUI.GList (FairyGUI UI library): builds numItems items from its default item, laid out in rows.
namespace FairyGUI
{
    public delegate void ListItemRenderer(int index, GObject item);

    public class GList : GComponent
    {
        public string defaultItem;
        public ListItemRenderer itemRenderer;
        internal int columns = 1;
        internal float columnGap, lineGap;
        int _numItems;

        public int numItems
        {
            get => _numItems;
            set
            {
                _numItems = value;
                while (numChildren < value) AddChild(UIPackage.CreateObjectFromURL(defaultItem)).name = "";
                while (numChildren > value) GetChildAt(numChildren - 1).Dispose();
                for (int i = 0; i < numChildren; i++)
                {
                    var c = GetChildAt(i);
                    c.x = i % columns * (c.width + columnGap);
                    c.y = i / columns * (c.height + lineGap);
                }
                RefreshVirtualList();
            }
        }

        public void SetVirtual() { }

        // Every item is always built, so this renders them all again.
        public void RefreshVirtualList()
        {
            for (int i = 0; i < numChildren; i++) itemRenderer?.Invoke(i, GetChildAt(i));
        }
    }
}
