/*
 * A lazily created singleton whose ActiveSale reads GameConfig.Instance.Sale on each access, so it
 * keeps no sale state of its own.
 */
namespace Engine
{
    public class SaleManager
    {
        private static SaleManager instance;

        public static SaleManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new SaleManager();
                }
                return instance;
            }
        }

        /// <summary>
        /// The sale that GameConfig runs, null when none.
        /// </summary>
        public Sale ActiveSale
        {
            get { return GameConfig.Instance.Sale; }
        }
    }
}
