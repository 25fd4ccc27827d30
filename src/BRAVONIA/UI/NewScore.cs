// The rank panel's entry form for a new top-ten score.
using UnityEngine;
using UnityEngine.UI;

namespace BRAVONIA.UI
{
    public class NewScore : MonoBehaviour
    {
        public InputField nameInput;
        public Text scoreText;
        public Text distanceText;
        public Button submitButton;
        public TopTenCtrl topTenCtrl;

        int _score;
        int _distance;

        public int score
        {
            get { return _score; }
            set
            {
                _score = value;
                scoreText.text = value.ToString();
            }
        }

        public int distance
        {
            get { return _distance; }
            set
            {
                _distance = value;
                distanceText.text = value.ToString();
            }
        }

        void Start()
        {
            submitButton.onClick.AddListener(Submit);
        }

        public void Show()
        {
            gameObject.SetActive(true);
        }

        /// <summary>
        /// Saves the run under the typed name, then shows the table in place of the form.
        /// </summary>
        void Submit()
        {
            TopTenCtrl.AddScore(nameInput.text, score, distance);
            gameObject.SetActive(false);
            topTenCtrl.Show();
        }
    }
}
