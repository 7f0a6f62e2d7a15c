// NGUI replacement: a panel of widgets; nothing of it is used beyond its type.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
}
