namespace Engine
{
    /// <summary>
    /// Another game's promotion: the carousel's image and the link it opens.
    /// </summary>
    public class CrossPromotion
    {
        public string CarouselImageURL;
        public string Link;
    }
}
