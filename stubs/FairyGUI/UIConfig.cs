// Stand-in for FairyGUI.UIConfig, NAudioClip, UIContentScaler and RelationType (FairyGUI UI library).
using UnityEngine;

namespace FairyGUI
{
    public static class UIConfig
    {
        public static NAudioClip buttonSound;
    }

    public class NAudioClip
    {
        public AudioClip nativeClip;
    }

    public class UIContentScaler
    {
        public enum ScreenMatchMode { MatchWidthOrHeight }
    }

    public enum RelationType { Size }
}
