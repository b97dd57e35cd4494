// Stand-in for the third-party car asset: its car and AI driver components, switched on and off.
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour
{
}

public class RCC_AICarController : MonoBehaviour
{
}
