// Plain stand-in for the touch joystick: only the type the game's scripts refer to.
using UnityEngine;

public class Joystick : MonoBehaviour
{
}
