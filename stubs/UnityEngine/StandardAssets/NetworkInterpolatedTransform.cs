// Stand-in of the engine's standard-asset script NetworkInterpolatedTransform: one peer has no remote states to
// interpolate, so the component is only switched on and off.
using UnityEngine;

public class NetworkInterpolatedTransform : MonoBehaviour
{
}
