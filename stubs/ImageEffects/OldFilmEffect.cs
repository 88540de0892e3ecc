// Stand-in for the OldFilmEffect screen effect (a renderer): a plain component.
using UnityEngine;

public class OldFilmEffect : MonoBehaviour
{
}
