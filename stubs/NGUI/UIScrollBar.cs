// Stand-in for NGUI's UIScrollBar: only referenced from a scene field.
using UnityEngine;

public class UIScrollBar : MonoBehaviour
{
}
