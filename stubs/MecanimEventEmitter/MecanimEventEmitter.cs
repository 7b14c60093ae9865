// Stand-in for Mecanim Event System (animation event plug-in): MecanimEventEmitter, a behaviour the game only switches on and off.
using UnityEngine;

public class MecanimEventEmitter : MonoBehaviour
{
}
