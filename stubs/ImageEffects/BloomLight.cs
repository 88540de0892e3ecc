// Stand-in for the BloomLight screen effect (a renderer): a plain component.
using UnityEngine;

public class BloomLight : MonoBehaviour
{
}
