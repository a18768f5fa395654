// Stand-in for FairyGUI.GRoot (FairyGUI UI library): the top of the UI tree, 1080x1920 at 1:1 with the screen.
using UnityEngine;

namespace FairyGUI
{
    public class GRoot : GComponent
    {
        static GRoot _inst;

        public static GRoot inst
        {
            get
            {
                if (_inst == null)
                {
                    _inst = new GRoot { name = "GRoot" };
                    _inst.SetSize(Screen.width, Screen.height);
                    _ = Stage.inst;
                }
                return _inst;
            }
        }

        public void SetContentScaleFactor(int designResolutionX, int designResolutionY, UIContentScaler.ScreenMatchMode screenMatchMode) =>
            SetSize(designResolutionX, designResolutionY);

        public void PlayOneShotSound(AudioClip clip)
        {
            if (Stage.inst.soundVolume > 0) Debug.Log("UI sound: " + clip?.name);
        }
    }
}
