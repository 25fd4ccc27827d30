/*
 * Fills the car-buying scroller from Main's car list (requested with false). Each BuyCarItemView
 * gets the garage singleton before the base class binds its data.
 */
using GameDataEditor;
using UnityEngine;
using System.Collections.Generic;
using DarkTonic.MasterAudio;

namespace BRAVONIA.UI
{
    public class BuyCarControl : ScrollerControlBase<GDECarData, BuyCarItemView>
    {
        public override List<GDECarData> targetList
        {
            get
            {
                return Main.Sington().GetCarDataList(false);
            }
        }

        public override void SetViewData(BuyCarItemView cellView, GDECarData cellData)
        {
            cellView.garage = Garage.single;
            base.SetViewData(cellView, cellData);
        }
    }
}
