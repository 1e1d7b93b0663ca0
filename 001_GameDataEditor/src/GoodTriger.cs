using UnityEngine;

/// <summary>
/// The cargo bed: counts the goods inside it and posts "GoodChange" whenever the count changes.
/// </summary>
public class GoodTriger : MonoBehaviour
{
    public GameObject[] goods;
    public int totleGoods;

    void Start()
    {
        // All goods start loaded.
        SetGoods(goods.Length);
    }

    void OnTriggerEnter(Collider other)
    {
        if (System.Array.IndexOf(goods, other.gameObject) >= 0)
            SetGoods(totleGoods + 1);
    }

    void OnTriggerExit(Collider other)
    {
        if (System.Array.IndexOf(goods, other.gameObject) >= 0)
            SetGoods(totleGoods - 1);
    }

    public void SetGoods(int count)
    {
        count = Mathf.Clamp(count, 0, goods.Length);
        if (count == totleGoods)
            return;
        totleGoods = count;
        NotificationCenter.DefaultCenter.PostNotification(this, "GoodChange");
    }
}
