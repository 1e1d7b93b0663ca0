/*
 * Loops the material through half-strength red, green and yellow, 0.3 seconds each, with no end.
 */
using UnityEngine;
using DG.Tweening;

public class ColorDoor : MonoBehaviour
{
    Material mat;
	void Start () 
	{
        mat = GetComponent<Renderer>().material;
        Sequence s = DOTween.Sequence();
        s.Append(mat.DOColor(Color.red * 0.5f, 0.3f));
        s.Append(mat.DOColor(Color.green * 0.5f, 0.3f));
        s.Append(mat.DOColor(Color.yellow * 0.5f, 0.3f));
        s.SetLoops(-1,LoopType.Restart).SetEase(Ease.Linear);
    }
}
