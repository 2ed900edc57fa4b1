// Stand-in for Unity UI's Image: only the fill amount, kept within 0..1 as the engine does.
using System;

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        float fill = 1;

        public float fillAmount { get => fill; set => fill = Math.Clamp(value, 0, 1); }
    }
}
