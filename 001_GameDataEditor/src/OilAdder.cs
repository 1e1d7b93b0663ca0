using UnityEngine;

/// <summary>
/// The fuel tank of the user record: made on first use and kept across scenes, it burns fuel each
/// second that decreaseOil is set, never below empty.
/// </summary>
public class OilAdder : MonoBehaviour
{
    static OilAdder single;
    public bool decreaseOil;
    public float oilPerSecond = 1;

    public static OilAdder GetSington()
    {
        if (single == null)
        {
            single = new GameObject("OilAdder").AddComponent<OilAdder>();
            DontDestroyOnLoad(single.gameObject);
        }
        return single;
    }

    void Update()
    {
        if (decreaseOil)
        {
            var user = Main.Sington().GetUserData();
            user.gameOil = Mathf.Max(0, user.gameOil - oilPerSecond * Time.deltaTime);
        }
    }

    public float OilPesent()
    {
        return Main.Sington().GetUserData().gameOil / Main.Sington().GetUserData().MaxOil;
    }
}
