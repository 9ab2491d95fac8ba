/// <summary>
/// Offers credits for watching an ad at a placement.
/// </summary>
public class WatchToEarnDialog : DialogView
{
    public tk2dTextMesh PlacementText;

    public void Init(string placement)
    {
        PlacementText.text = placement;
    }
}
