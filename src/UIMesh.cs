/*
 * Every frame, in the editor and in play mode, sets the object's x and y scale to the width and
 * height of its own rect, keeping z scale.
 */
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
        Vector3[] corners = new Vector3[4];
        // Local corners ignore localScale, so the scale set below does not grow from frame to
        // frame.
        this.rectTransform.GetLocalCorners(corners);
        Vector3 bottomLeft = corners[0];
        Vector3 topRight = corners[2];
        // A 100 by 50 rect centred on its pivot has corners (-50,-25) and (50,25), giving scale
        // (100, 50, z).
        this.rectTransform.localScale = new Vector3(Mathf.Abs(bottomLeft.x) + Mathf.Abs(topRight.x), Mathf.Abs(bottomLeft.y) + Mathf.Abs(topRight.y), this.rectTransform.localScale.z);
    }
}
