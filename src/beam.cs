using DG.Tweening;
using UnityEngine;

// the light over a perfect line: it grows when the line ends well, then shrinks away
public class beam : foxmovieclip
{
	public void grow()
	{
		tr.DOKill();
		tr.DOScale(new Vector3(1.5f, 3f, 1f), 0.4f).SetEase(Ease.OutQuad).OnComplete(shrink);
	}

	public void shrink()
	{
		tr.DOKill();
		tr.DOScale(new Vector3(0f, tr.localScale.y, 1f), 0.3f).SetEase(Ease.InQuad).OnComplete(die);
	}
}
