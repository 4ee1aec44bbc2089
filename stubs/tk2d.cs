// Stand-in for 2D Toolkit's button and text mesh: only what the scripts use.
using UnityEngine;

public class tk2dButton : MonoBehaviour { }

public class tk2dTextMesh : MonoBehaviour
{
    public string text = "";
}
