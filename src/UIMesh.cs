using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(RectTransform))]
public class UIMesh : MonoBehaviour
{
    private RectTransform rectTransform;

    public void Awake()
    {
        this.rectTransform = GetComponent<RectTransform>();
    }
	
    public void Update ()
    {
        Vector3[] c = new Vector3[4];
        this.rectTransform.GetLocalCorners(c);
        Vector3 v = c[0];
        Vector3 v2 = c[2];
        // Corners 0 and 2 are bottom-left and top-right; a centred 200-wide rect gives x scale 100
        // + 100 = 200.
        this.rectTransform.localScale = new Vector3(Mathf.Abs(v.x) + Mathf.Abs(v2.x), Mathf.Abs(v.y) + Mathf.Abs(v2.y), this.rectTransform.localScale.z);
    }
}
