using System.Collections.Generic;
using GameDataEditor;

// Scroller delegate over the current car's paints.
public class PaintItemControl : CarItemControl
{
    protected override CarItemsView.ItemType Type { get { return CarItemsView.ItemType.paint; } }

    protected override List<GDEItemData> Items(GDECarData car)
    {
        return car.paint_list;
    }
}
