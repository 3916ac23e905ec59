// Stand-in for the skid-mark renderer, which can't be had here: only a field names it.
using UnityEngine;

public class Skidmarks : MonoBehaviour
{
}
