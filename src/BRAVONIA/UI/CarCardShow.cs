// The garage card showing the chosen car's upgrade levels.
using GameDataEditor;
using UnityEngine;
using UnityEngine.UI;

namespace BRAVONIA.UI
{
    public class CarCardShow : MonoBehaviour
    {
        /// <summary>
        /// Bars of the wheel, moto, nos, rotate and luck levels, in that order; level 5 fills a bar.
        /// </summary>
        public Image[] levelBars;
        public ParticleSystem upgradeEffect;

        public void FillData(GDECarData car, bool effectFlag)
        {
            int[] levels = { car.wheellevel, car.motolevel, car.noslevel, car.rotatelevel, car.lucklevel };
            for (int i = 0; i < levelBars.Length && i < levels.Length; i++)
            {
                levelBars[i].fillAmount = levels[i] / 5f;
            }
            if (effectFlag)
            {
                upgradeEffect.Play();
            }
        }
    }
}
