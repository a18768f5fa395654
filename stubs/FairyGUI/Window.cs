// Stand-in for FairyGUI.Window (FairyGUI UI library): a component holding a contentPane, shown on GRoot.
namespace FairyGUI
{
    public class Window : GComponent
    {
        GComponent _contentPane;
        bool _inited;

        public GComponent contentPane
        {
            get => _contentPane;
            set
            {
                if (_contentPane != null) RemoveChild(_contentPane);
                _contentPane = value;
                if (value != null)
                {
                    AddChild(value);
                    SetSize(value.width, value.height);
                }
            }
        }

        public bool isShowing => parent != null;

        // OnInit the first time; OnShown when it was not showing (showing again only brings it to front).
        public void Show()
        {
            if (!_inited)
            {
                _inited = true;
                OnInit();
            }
            bool was = isShowing;
            GRoot.inst.AddChild(this);
            if (!was) OnShown();
        }

        public void Hide()
        {
            if (!isShowing) return;
            GRoot.inst.RemoveChild(this);
            OnHide();
        }

        protected virtual void OnInit() { }
        protected virtual void OnShown() { }
        protected virtual void OnHide() { }

        public override void Dispose()
        {
            Hide();
            base.Dispose();
        }
    }
}
