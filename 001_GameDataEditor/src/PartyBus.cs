using UnityEngine;
using UnityEngine.UI;
using GameDataEditor;

// On every show car: shows its car's paint (colour) and wheel on `surface`. Garage posts the
// notifications; the _Temp_ ones show the previewed paint or wheel with the equipped other part.
public class PartyBus : MonoBehaviour
{
    public bool canFresh;
    public Text surface;

    void Awake()
    {
        NotificationCenter.DefaultCenter.AddObserver(this, "FreashPartyBusSurface");
        NotificationCenter.DefaultCenter.AddObserver(this, "FreashPartyBusSurface_Temp_Color");
        NotificationCenter.DefaultCenter.AddObserver(this, "FreashPartyBusSurface_Temp_Wheel");
    }

    void Start()
    {
        GDECarData car = MyCar();
        Show(car.nowpaint, car.nowwheel);
    }

    // The car this show object stands for, by its place in the garage's show lists.
    GDECarData MyCar()
    {
        Garage garage = FindObjectOfType<Garage>();
        int i = garage.carShows_Car.IndexOf(gameObject);
        return i >= 0 ? garage.cars_Car[i] : garage.cars_Loader[garage.carShows_Loader.IndexOf(gameObject)];
    }

    void FreashPartyBusSurface()
    {
        if (canFresh) Show(MyCar().nowpaint, MyCar().nowwheel);
    }

    void FreashPartyBusSurface_Temp_Color()
    {
        if (canFresh) Show(MyCar().temppaint, MyCar().nowwheel);
    }

    void FreashPartyBusSurface_Temp_Wheel()
    {
        if (canFresh) Show(MyCar().nowpaint, MyCar().tempwheel);
    }

    void Show(GDEItemData paint, GDEItemData wheel)
    {
        surface.color = paint.paintcolor;
        surface.text = "paint " + paint.Key + ", wheel " + wheel.icon;
    }
}
