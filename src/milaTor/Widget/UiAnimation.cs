// A UI frame animation: SpriteAnimation that can be started or played once with an end callback.
using System;

namespace milaTor.Widget
{
    public class UiAnimation : SpriteAnimation
    {
        Action onEnd;

        public void StartPlay()
        {
            Stop();
            Play();
        }

        public void PlayOnce(Action onEnd, bool ignoreTimeScale)
        {
            this.onEnd = onEnd;
            this.ignoreTimeScale = ignoreTimeScale;
            Stop();
            Play(1);
        }

        void LateUpdate()
        {
            if (onEnd != null && !playing)
            {
                var callback = onEnd;
                onEnd = null;
                callback();
            }
        }
    }
}
