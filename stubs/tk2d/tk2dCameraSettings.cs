// Stand-in for the 2D Toolkit's camera settings.
[System.Serializable]
public class tk2dCameraSettings
{
    public float orthographicSize = 1f;
}
