using UnityEngine;
using eeGames.Widget;

// The tip shown after a first purchase is rewarded.
public class FirstPurchaseTipW : Widget
{
    public Animator animator;

    public void PlayAnim()
    {
        animator.Play("PlayAnim");
    }
}
