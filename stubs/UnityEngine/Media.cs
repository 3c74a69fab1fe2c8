// Stand-in of the Unity engine, not the engine: sound, UI and the Android bridge log what they would show or play.
namespace UnityEngine
{
    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public bool mute;

        public void PlayOneShot(AudioClip clip) { if (!mute) Debug.Log("plays " + clip.name); }
    }

    // Stand-in of the Android side: a toast shows as the class and the arguments it was handed.
    public class AndroidJavaObject
    {
        public AndroidJavaObject(string className, params object[] args)
        {
            Debug.Log(className + ": " + string.Join(", ", args));
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }

    public class Image : Behaviour { }
}

namespace UnityEngine.EventSystems { }

namespace UnityEngine.SocialPlatforms { }
