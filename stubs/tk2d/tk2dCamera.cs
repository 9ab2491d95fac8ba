// Stand-in for the 2D Toolkit's tk2dCamera: the resolution the game is laid out for.
using UnityEngine;

public class tk2dCamera : MonoBehaviour
{
    public int nativeResolutionWidth;
    public tk2dCameraSettings CameraSettings = new tk2dCameraSettings();
}
