/*
 * When the panel opens, it reloads the garage weapon data only if the selected custom car differs
 * from the one seen at the last open, which is cached in oldCar.
 */
using UnityEngine;
using BRAVONIA.Share;

namespace BRAVONIA.UI
{
    public class RefitPanelControl : MonoBehaviour
    {
        public RefitButton refitButton;
        public string oldCar;
        // Use this for initialization
        void Start()
        {

        }

        public void OpenView()
        {
            if (Garage.single.nowCarName_InCustom != oldCar)
            {
                Debug.Log("OpenView");

                oldCar = Garage.single.nowCarName_InCustom;
                Garage.single.LoadWeaponData();
            }
        }
    }
}
