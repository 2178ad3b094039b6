/*
 * Spins the RectTransform about its z axis every frame, in the editor as well as in play mode.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(RectTransform))]
public class UIAutoRotate : MonoBehaviour
{
    private RectTransform rectTransform;
    /// <summary>
    /// Degrees per second; a negative value spins the other way.
    /// </summary>
    public float rotationSpeed;

    public void Awake()
    {
        this.rectTransform = GetComponent<RectTransform>();
    }

    public void Update()
    {
        // Always zeroes x and y tilt.
        float r = this.rectTransform.localEulerAngles.z + (this.rotationSpeed * Time.deltaTime);
        this.rectTransform.localEulerAngles = new Vector3(0f, 0f, r);
    }
}
