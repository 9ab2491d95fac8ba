using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Engine
{
    /// <summary>
    /// Deals a pick-a-tile round: the winning queue holds prizes of distinct counts and ends with a
    /// second one of the winning prize; the rest of the tiles get the non-winning queue.
    /// </summary>
    public class FindPairBonusMachine : IBonusMachine
    {
        private readonly FindPairConfig config;

        public FindPairBonusMachine(FindPairConfig config)
        {
            this.config = config;
        }

        public double Win { get; private set; }

        public void Start(IBonusView view)
        {
            var tiles = ((FindPairBonusView)view).Items.Length;
            var prizes = Shuffle(config.Prizes.GroupBy(p => p.Count).Select(g => g.First()));
            var winning = prizes[0];
            var others = Random.Range(0, System.Math.Min(prizes.Count - 1, tiles - 2) + 1);
            var winnings = Shuffle(prizes.Take(others + 1));
            winnings.Add(winning);
            var nonWinnings = new Queue<GraphicAndResource>();
            for (int i = winnings.Count; i < tiles; i++)
            {
                nonWinnings.Enqueue(config.Prizes[Random.Range(0, config.Prizes.Count)]);
            }
            Win = winning.Count;
            ((FindPairBonusView)view).InitWinnings(new Queue<GraphicAndResource>(winnings), nonWinnings);
        }

        private static List<GraphicAndResource> Shuffle(IEnumerable<GraphicAndResource> prizes)
        {
            return prizes.OrderBy(p => Random.Range(0f, 1f)).ToList();
        }
    }
}
