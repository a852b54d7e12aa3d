// Stand-in for the engine's standard asset FPSInputController: the player's input script, which
// DisableControls turns off on remote copies. Nothing more is used.
using UnityEngine;

public class FPSInputController : MonoBehaviour
{
}
