// The local top-ten table of the rank panel, kept in PlayerPrefs.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace BRAVONIA.UI
{
    /// <summary>
    /// Rank i (0 best) is saved under "TopTen_Name{i}", "TopTen_Score{i}" and "TopTen_Distance{i}".
    /// </summary>
    public class TopTenCtrl : MonoBehaviour
    {
        const int MaxCount = 10;

        class Record
        {
            public string name;
            public int score;
            public int distance;
        }

        public Text[] nameTexts;
        public Text[] scoreTexts;
        public Text[] distanceTexts;

        static List<Record> Load()
        {
            List<Record> list = new List<Record>();
            for (int i = 0; i < MaxCount && PlayerPrefs.HasKey("TopTen_Score" + i); i++)
            {
                list.Add(new Record { name = PlayerPrefs.GetString("TopTen_Name" + i), score = PlayerPrefs.GetInt("TopTen_Score" + i), distance = PlayerPrefs.GetInt("TopTen_Distance" + i) });
            }
            return list;
        }

        /// <summary>
        /// A positive score enters while fewer than ten are kept, or when it beats the tenth.
        /// </summary>
        public static bool DetectIsTopTen(int score)
        {
            List<Record> list = Load();
            return score > 0 && (list.Count < MaxCount || score > list[MaxCount - 1].score);
        }

        /// <summary>
        /// Inserts the run below the scores it does not beat; the eleventh falls off.
        /// </summary>
        public static void AddScore(string name, int score, int distance)
        {
            if (!DetectIsTopTen(score))
            {
                return;
            }
            List<Record> list = Load();
            int rank = list.FindIndex(r => score > r.score);
            list.Insert(rank == -1 ? list.Count : rank, new Record { name = name, score = score, distance = distance });
            for (int i = 0; i < list.Count && i < MaxCount; i++)
            {
                PlayerPrefs.SetString("TopTen_Name" + i, list[i].name);
                PlayerPrefs.SetInt("TopTen_Score" + i, list[i].score);
                PlayerPrefs.SetInt("TopTen_Distance" + i, list[i].distance);
            }
            PlayerPrefs.Save();
        }

        public void Show()
        {
            gameObject.SetActive(true);
            List<Record> list = Load();
            for (int i = 0; i < nameTexts.Length; i++)
            {
                bool hasRecord = i < list.Count;
                nameTexts[i].text = hasRecord ? list[i].name : "";
                scoreTexts[i].text = hasRecord ? list[i].score.ToString() : "";
                distanceTexts[i].text = hasRecord ? list[i].distance.ToString() : "";
            }
        }
    }
}
