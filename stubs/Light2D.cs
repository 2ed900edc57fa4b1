// Stand-in for the 2D light of Unity's Universal Render Pipeline: only its intensity; nothing is lit.
namespace UnityEngine.Experimental.Rendering.Universal
{
    public class Light2D : Behaviour
    {
        public float intensity = 1;
    }
}
