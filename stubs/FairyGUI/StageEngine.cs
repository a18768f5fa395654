// Stand-in for FairyGUI's StageEngine (FairyGUI UI library): the MonoBehaviour that runs the Stage every frame.
namespace FairyGUI
{
    public class StageEngine : UnityEngine.MonoBehaviour
    {
        void Update() => Stage.inst.Update();
    }
}
