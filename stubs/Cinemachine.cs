// Stand-in for the Cinemachine package: the virtual camera with its lens and pipeline, the
// framing transposer's screen position and the collision impulse source. Nothing moves a real
// camera; an impulse is counted in Engine.Impulses.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Cinemachine
{
    public struct LensSettings
    {
        public float OrthographicSize;
    }

    public class CinemachineVirtualCamera : MonoBehaviour
    {
        readonly List<object> pipeline = new List<object>();
        public LensSettings m_Lens;

        public T AddCinemachineComponent<T>() where T : new()
        {
            var component = new T();
            pipeline.Add(component);
            return component;
        }

        public T GetCinemachineComponent<T>() => pipeline.OfType<T>().FirstOrDefault();
    }

    public class CinemachineFramingTransposer
    {
        public float m_ScreenX = 0.5f, m_ScreenY = 0.5f;
    }

    public class CinemachineCollisionImpulseSource : MonoBehaviour
    {
        public void GenerateImpulse() => Engine.Impulses++;
    }
}
