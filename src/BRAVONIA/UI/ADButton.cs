/*
 * Toggles the garage AD card from a three-state button. It keeps the button's chosen look matching
 * the card's isShow flag.
 */
using UnityEngine;
using UnityEngine.UI;
using BRAVONIA.UI;

namespace BRAVONIA.UI
{
    public class ADButton : MonoBehaviour
    {
        public ThreeStateButton adButton;

        void Start()
        {
            adButton._button.onClick.AddListener(OnAdClick);
            // Syncs with the card at load, so the button shows the right state before any click.
            adButton.SetChoosed(Garage.single.GarageADCard.isShow);
        }

        public void OnAdClick()
        {
            if (!Garage.single.GarageADCard.isShow)
                Garage.single.GarageADCard.Show();
            else
            {
                Garage.single.GarageADCard.Hide();
                adButton.SetChoosed(false);
            }
            // Reads isShow after Show or Hide, so the look follows the card's resulting state.
            adButton.SetChoosed(Garage.single.GarageADCard.isShow);
        }
    }
}
