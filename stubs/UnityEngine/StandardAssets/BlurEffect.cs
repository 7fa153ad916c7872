// Stand-in of the engine's standard-asset camera effect BlurEffect: a component that is only switched on and off.
using UnityEngine;

public class BlurEffect : MonoBehaviour
{
}
