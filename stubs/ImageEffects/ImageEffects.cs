// Stand-in for Unity's Standard Assets image effects: camera effects that can be enabled and disabled; nothing is rendered.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects {
	public class Bloom : MonoBehaviour {}
	public class MotionBlur : MonoBehaviour {}
	public class VignetteAndChromaticAberration : MonoBehaviour {}
}
