namespace Engine
{
    /// <summary>
    /// A carousel card; with an Experiment it shows only in bucket Variant, or in any bucket but
    /// control when Variant is -1.
    /// </summary>
    public class LobbyCarouselItem
    {
        public CarouselType CarouselType;
        public string Experiment;
        public int Variant;
    }
}
