// Stands in for Unity's asset and media types (Sprite, Texture2D, AudioClip, AudioSource, Animator, Canvas) and WWW:
// they keep their state and draw or sound nothing; there is no web, so a WWW is done at once with an error.
namespace UnityEngine
{
    public class Sprite : Object
    {
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { name = texture.name };
        }
    }

    public class Texture2D : Object
    {
        /// <summary>
        /// Always 0 in this stub, unlike Unity, which gives the texture's pixel size.
        /// </summary>
        public int width => 0;
        public int height => 0;
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }

        public void PlayOneShot(AudioClip clip)
        {
        }
    }

    public class Animator : Behaviour
    {
        internal string trigger;

        public void SetTrigger(string name)
        {
            trigger = name;
        }
    }

    public class Canvas : Behaviour
    {
    }

    public class WWW
    {
        public WWW(string url)
        {
        }

        public WWW(string url, WWWForm form)
        {
        }

        public string text => "";
        public string error => "no network in the engine stand-in";
        public Texture2D texture { get; } = new Texture2D();

        public void Dispose()
        {
        }
    }

    public class WWWForm
    {
        public void AddField(string fieldName, int i)
        {
        }
    }
}
