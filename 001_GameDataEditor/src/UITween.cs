using System.Collections.Generic;
using UnityEngine;

// A named panel that is shown or hidden (no animation). Registers when it wakes, so the scene must
// have it active at build time; startHidden hides it once registered.
public class UITween : MonoBehaviour
{
    static readonly List<UITween> tweens = new List<UITween>();

    public string tweenName;
    public bool startHidden;

    void Awake()
    {
        tweens.Add(this);
        if (startHidden) SetHide();
    }

    void OnDestroy()
    {
        tweens.Remove(this);
    }

    static List<UITween> Named(string name)
    {
        return tweens.FindAll(t => t != null && t.tweenName == name);
    }

    public static void ShowTween(string name)
    {
        foreach (UITween t in Named(name)) t.Show();
    }

    public static void HideTween(string name)
    {
        foreach (UITween t in Named(name)) t.Hide();
    }

    public static void SetTweenHide(string name)
    {
        foreach (UITween t in Named(name)) t.SetHide();
    }

    public void Show()
    {
        SetShow();
    }

    public void Hide()
    {
        SetHide();
    }

    public void SetShow()
    {
        gameObject.SetActive(true);
    }

    public void SetHide()
    {
        gameObject.SetActive(false);
    }
}
