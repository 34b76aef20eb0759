/*
 * Spins this object about its Y axis at rotateSpeed × 10 degrees per second and pulses its uniform
 * scale from its starting X scale up to 0.3 more.
 */
using UnityEngine;

public class Utility : MonoBehaviour
{

    public float rotateSpeed = 4f;
    public float scaleSpeed = 2.0f;
    private Vector3 CurrentScale;

    void Start()
    {
        CurrentScale = transform.localScale;
    }
    // Update is called once per frame
    void Update()
    {
        transform.Rotate(0, rotateSpeed * 10 * Time.deltaTime, 0);
        float newScale = Mathf.PingPong(Time.time * scaleSpeed, 0.3f) + CurrentScale.x;
        transform.localScale = new Vector3(newScale, newScale, newScale);
    }
}
