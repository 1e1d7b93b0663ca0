using System.Collections.Generic;
using GameDataEditor;

// Scroller delegate over the current car's wheels.
public class WheelItemControl : CarItemControl
{
    protected override CarItemsView.ItemType Type { get { return CarItemsView.ItemType.wheel; } }

    protected override List<GDEItemData> Items(GDECarData car)
    {
        return car.wheel_list;
    }
}
