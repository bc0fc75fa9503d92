// Stand-in for the Unity engine's video module (UnityEngine.Video): clips read from Y4M files and a
// player that prepares a clip in prepareSeconds and whose frame then moves with the engine clock at
// the clip's rate. Nothing is decoded or drawn.
using System.Text;

namespace UnityEngine.Video
{
    public enum VideoAudioOutputMode { None, AudioSource }

    public class VideoClip : Object
    {
        public ulong frameCount { get; private set; }
        public double frameRate { get; private set; }
        public uint width { get; private set; }
        public uint height { get; private set; }

        /// <summary>Reads the size and rate from a YUV4MPEG2 header and counts its FRAME records.</summary>
        internal static VideoClip FromY4m(byte[] data)
        {
            int end = System.Array.IndexOf(data, (byte)'\n');
            if (end < 0) return null;
            string[] header = Encoding.ASCII.GetString(data, 0, end).Split(' ');
            if (header[0] != "YUV4MPEG2") return null;
            var clip = new VideoClip { frameRate = 25 };
            string colour = "420";
            foreach (var tag in header)
            {
                if (tag.StartsWith("W")) clip.width = uint.Parse(tag.Substring(1));
                else if (tag.StartsWith("H")) clip.height = uint.Parse(tag.Substring(1));
                else if (tag.StartsWith("C")) colour = tag.Substring(1);
                else if (tag.StartsWith("F"))
                {
                    var f = tag.Substring(1).Split(':');
                    clip.frameRate = double.Parse(f[0]) / double.Parse(f[1]);
                }
            }
            long pixels = (long)clip.width * clip.height;
            long frameBytes = colour.StartsWith("mono") ? pixels : colour.StartsWith("444") ? pixels * 3 : colour.StartsWith("422") ? pixels * 2 : pixels * 3 / 2;
            for (long at = end + 1; at < data.Length; clip.frameCount++)
            {
                int lineEnd = System.Array.IndexOf(data, (byte)'\n', (int)at);
                if (lineEnd < 0 || Encoding.ASCII.GetString(data, (int)at, 5) != "FRAME") break;
                at = lineEnd + 1 + frameBytes;
                if (at > data.Length) break;
            }
            return clip;
        }
    }

    public class VideoPlayer : Behaviour
    {
        VideoClip current;
        bool playing, prepared, looping;
        long startFrame;
        float startTime, readyAt;
        Texture target;

        public VideoClip clip { get => current; set { Stop(); current = value; prepared = false; } }
        public VideoAudioOutputMode audioOutputMode;
        /// <summary>Host: engine seconds that Prepare takes before the clip is ready.</summary>
        public static float prepareSeconds;

        public bool isPrepared => prepared && Time.time >= readyAt;
        public ulong frameCount => current == null ? 0 : current.frameCount;
        public Texture texture => isPrepared ? target : null;
        public bool isLooping { get => looping; set { Rebase(); looping = value; } }
        public bool isPlaying { get { Advance(); return playing; } }

        public long frame
        {
            get { Advance(); return Current(); }
            set { startFrame = value; startTime = Time.time; }
        }

        /// <summary>
        /// Empty in this stub, unlike Unity, which routes the clip's audio track to the given
        /// AudioSource.
        /// </summary>
        public void SetTargetAudioSource(ushort trackIndex, AudioSource source) { }

        public void Prepare()
        {
            if (current == null || prepared) return;
            prepared = true;
            readyAt = Time.time + prepareSeconds;
            target = new Texture { width = (int)current.width, height = (int)current.height, name = current.name };
        }

        public void Play()
        {
            if (current == null) return;
            if (!prepared) Prepare();
            Advance();
            if (!playing) { playing = true; startTime = System.Math.Max(Time.time, readyAt); }
        }

        public void Pause() { Rebase(); playing = false; }
        public void Stop() { playing = false; startFrame = 0; }

        long Current() => playing ? startFrame + (long)(System.Math.Max(0, Time.time - startTime) * current.frameRate + 1e-3) : startFrame;
        void Rebase() { Advance(); startFrame = Current(); startTime = Time.time; }

        /// <summary>At the last frame playback stops, or starts again from frame 0 when looping.</summary>
        void Advance()
        {
            if (!playing || current == null) return;
            long f = Current(), count = (long)current.frameCount;
            if (f < count) return;
            if (looping && count > 0) { startFrame = f % count; startTime = Time.time; }
            else { startFrame = count > 0 ? count - 1 : 0; playing = false; }
        }
    }
}
