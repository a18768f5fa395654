// Stand-in for the NiceVibrations haptics plug-in (MoreMountains.NiceVibrations): logs each request.
namespace MoreMountains.NiceVibrations
{
    public static class MMVibrationManager
    {
        public static void iOSInitializeHaptics() => UnityEngine.Debug.Log("Vibration: initialize haptics");
        public static void Vibrate() => UnityEngine.Debug.Log("Vibration: vibrate");
    }
}
