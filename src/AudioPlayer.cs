/*
 * Keeps parallel lists of Resources audio paths and names and plays the entry at CurrentID on the
 * AudioSource cached in Awake, so that AudioSource must be on the object by then. Start hooks
 * PlayBoutton, which Scenes assigns in the e-book scene, to PlayCurrent; AddToPlayList appends or,
 * with ClearList, replaces and rewinds, and StartPlayList rewinds and plays.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace FileBrowserSample
{
    /// <summary>
    /// Plays a list of Resources audio paths on the AudioSource of this object; the play button
    /// plays the current entry.
    /// </summary>
    public class AudioPlayer : MonoBehaviour
    {
        public bool ShowGuiBoutton = true;
        public Button PlayBoutton;

        private AudioSource _AudioSource;
        private List<string> PlayListPathes = new List<string>();
        private List<string> PlayListNames = new List<string>();
        private int CurrentID = 0;

        void Awake()
        {
            _AudioSource = GetComponent<AudioSource>();
        }

        // Start is called before the first frame update
        void Start()
        {
            PlayBoutton.onClick.AddListener(delegate { PlayCurrent(); });
        }

        public void TryToHideGui()
        {
            PlayBoutton.gameObject.SetActive(ShowGuiBoutton);
        }

        public void AddToPlayList(string[] Pathes, string[] Names, bool ClearList)
        {
            if (ClearList)
            {
                PlayListPathes.Clear();
                PlayListNames.Clear();
                CurrentID = 0;
            }
            // Paths and names need the same length, since PlayCurrent indexes both with CurrentID.
            PlayListPathes.AddRange(Pathes);
            PlayListNames.AddRange(Names);
        }

        public void StartPlayList()
        {
            CurrentID = 0;
            PlayCurrent();
        }

        public void PlayCurrent()
        {
            // Past the end, including with an empty list, nothing plays.
            if (CurrentID >= PlayListPathes.Count)
            {
                return;
            }
            Debug.Log("Play: " + PlayListNames[CurrentID]);
            _AudioSource.clip = (AudioClip)Resources.Load(PlayListPathes[CurrentID], typeof(AudioClip));
            _AudioSource.Play();
        }

        public void Stop()
        {
            _AudioSource.Stop();
        }
    }
}
