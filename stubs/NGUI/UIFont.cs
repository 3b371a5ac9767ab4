// Stand-in for NGUI's UIFont (replaces NGUI): a font that labels refer to; it holds no glyphs.
using UnityEngine;

public class UIFont : MonoBehaviour
{
}
