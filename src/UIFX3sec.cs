/*
 * Floats its object 20 units up its local y over one second, then destroys the GameObject.
 */
using UnityEngine;
using DG.Tweening;

public class UIFX3sec : MonoBehaviour {
	public void Start () {
		this.transform.DOLocalMove(new Vector3(this.transform.localPosition.x, this.transform.localPosition.y+20, this.transform.localPosition.z), 1).SetEase(Ease.OutSine).OnComplete(()=>Destroy(this.gameObject));
	}
}
