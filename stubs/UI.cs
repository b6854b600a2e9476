// Stand-in for the Unity engine (not Unity): events, UI widgets, TextMeshPro texts and the video
// player, with no renderer and no video decoding.
namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        UnityAction calls;

        public void AddListener(UnityAction call) => calls += call;

        /// <summary>
        /// The host calls it for a click.
        /// </summary>
        public void Invoke() => calls?.Invoke();
    }
}

namespace UnityEngine.UI
{
    public class Button : Component
    {
        public Events.UnityEvent onClick = new Events.UnityEvent();
    }

    public class Slider : Component
    {
        public float value;
    }
}

namespace TMPro
{
    public class TMP_Text : UnityEngine.Component
    {
        public string text;
    }

    public class TextMeshProUGUI : TMP_Text
    {
    }

    public class TMP_Dropdown : UnityEngine.Component
    {
        public int value;
    }
}

namespace UnityEngine.Video
{
    /// <summary>
    /// A blank placeholder with a length in seconds.
    /// </summary>
    public class VideoClip : Object
    {
        public double length;
    }

    /// <summary>
    /// Plays its clip through the frame loop and raises loopPointReached once its length has passed.
    /// </summary>
    public class VideoPlayer : MonoBehaviour
    {
        public delegate void EventHandler(VideoPlayer source);

        public event EventHandler loopPointReached;

        public VideoClip clip;
        public double time;

        void Update()
        {
            if (clip == null || time >= clip.length)
                return;
            time += Time.deltaTime;
            if (time >= clip.length)
                loopPointReached?.Invoke(this);
        }
    }
}
