// Replacement of GAF (GAF.Core): a movie clip that keeps its current sequence and play state; nothing is drawn.
using UnityEngine;

namespace GAF.Core
{
    public class GAFMovieClip : MonoBehaviour
    {
        public string currentSequence { get; private set; }

        public bool playing { get; private set; }

        public void setSequence(string sequenceName, bool autoplay)
        {
            currentSequence = sequenceName;
            playing = autoplay;
        }
    }
}
