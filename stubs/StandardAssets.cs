// Small working replacements for the Standard Assets that FirstPersonController imports, written
// from its calls: the input axes, the motion blur effect's settings and the head and landing bobs.
using System;
using System.Collections;
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        public static float GetAxis(string name)
        {
            return Input.GetAxis(name);
        }
    }
}

namespace UnityStandardAssets.ImageEffects
{
    public class MotionBlur : MonoBehaviour
    {
        public float blurAmount;
    }
}

namespace UnityStandardAssets.Utility
{
    [Serializable]
    public class FOVKick
    {
        public void Setup(Camera camera)
        {
        }
    }

    /// <summary>Sways the camera sideways once and bobs it up and down twice over each step cycle.</summary>
    [Serializable]
    public class CurveControlledBob
    {
        public float HorizontalBobRange = .1f, VerticalBobRange = .1f;
        float interval, cycle;
        Vector3 origin;

        public void Setup(Camera camera, float bobBaseInterval)
        {
            interval = bobBaseInterval;
            origin = camera.transform.localPosition;
        }

        public Vector3 DoHeadBob(float speed)
        {
            cycle = (cycle + speed * Time.deltaTime / interval) % 1;
            float a = cycle * 2 * Mathf.PI;
            return origin + new Vector3(Mathf.Sin(a) * HorizontalBobRange, Mathf.Sin(2 * a) * VerticalBobRange, 0);
        }
    }

    /// <summary>The landing dip: the offset goes down to BobAmount and comes back over twice BobDuration.</summary>
    [Serializable]
    public class LerpControlledBob
    {
        public float BobDuration = .2f, BobAmount = .1f;
        float offset;

        public float Offset()
        {
            return offset;
        }

        public IEnumerator DoBobCycle()
        {
            for (float t = 0; t < BobDuration; t += Time.deltaTime)
            {
                offset = Mathf.Lerp(0, BobAmount, t / BobDuration);
                yield return null;
            }
            for (float t = 0; t < BobDuration; t += Time.deltaTime)
            {
                offset = Mathf.Lerp(BobAmount, 0, t / BobDuration);
                yield return null;
            }
            offset = 0;
        }
    }
}
