// Stand-in for FairyGUI.Transition (FairyGUI UI library): an animation of the view's length (seconds) that only times out.
namespace FairyGUI
{
    public delegate void PlayCompleteCallback();

    public class Transition
    {
        public string name;
        internal float length;
        GTweener _timer;
        PlayCompleteCallback _onComplete;

        public void Play() => Play(1, null);
        public void Play(PlayCompleteCallback onComplete) => Play(1, onComplete);
        public void PlayReverse(PlayCompleteCallback onComplete) => Play(1, onComplete);

        // times < 0 plays for ever. Playing again first completes the run in progress (with its callback).
        void Play(int times, PlayCompleteCallback onComplete)
        {
            var previous = _onComplete;
            Stop();
            previous?.Invoke();
            _onComplete = onComplete;
            _timer = GTween.DelayedCall(length).SetRepeat(times < 0 ? -1 : times - 1).OnComplete(() =>
            {
                var callback = _onComplete;
                Stop();
                callback?.Invoke();
            });
        }

        // Stops without calling back.
        public void Stop()
        {
            _timer?.Kill();
            _timer = null;
            _onComplete = null;
        }

        public void SetAutoPlay(bool value, int times, float delay)
        {
            if (value) Play(times, null); else Stop();
        }
    }
}
