// Stand-in for the Standard Assets image effect UnityStandardAssets.ImageEffects.BlurOptimized, a
// renderer effect: a behaviour that only keeps whether it is enabled.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects {
    public class BlurOptimized : MonoBehaviour { }
}
