// Stand-in for NGUI's IgnoreTimeScale (replaces NGUI): a MonoBehaviour base that scripts extend.
using UnityEngine;

public class IgnoreTimeScale : MonoBehaviour
{
}
