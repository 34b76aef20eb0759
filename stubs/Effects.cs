// Stand-ins for the camera shake and image effect packages and the UI pack's d-pad.
using UnityEngine;

namespace Thinksquirrel.CShake
{
    /// <summary>A short shake of the camera's rotation that settles back.</summary>
    public class CameraShake : MonoBehaviour
    {
        float left;
        Quaternion rest;

        public void Shake()
        {
            if (left <= 0) rest = transform.localRotation;
            left = 0.3f;
        }

        void Update()
        {
            if (left <= 0) return;
            left -= Time.deltaTime;
            transform.localRotation = left > 0 ? rest * Quaternion.Euler(Random.Range(-1f, 1f), Random.Range(-1f, 1f), 0) : rest;
        }
    }
}

namespace UnityStandardAssets.ImageEffects
{
    /// <summary>An image effect: nothing is rendered here.</summary>
    public class SepiaTone : MonoBehaviour { }
}

namespace NewUIProPack
{
    public class DPad
    {
        public enum Direction { None, Up, Down, Left, Right }
    }
}
