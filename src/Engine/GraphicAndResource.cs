namespace Engine
{
    /// <summary>
    /// A prize: the resource it gives, how many, and the sprite that shows it.
    /// </summary>
    public class GraphicAndResource
    {
        public string Name;
        public double Count;
        public string Graphic;
    }
}
