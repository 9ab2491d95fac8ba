/*
 * Plays a higher/lower card round on an IHiLoBonusView. Start subscribes to the view's guess and
 * display-completed events and deals a first card. Each guess deals the next card, climbs a rung
 * on success and decides whether the round is over. When the view reports that its display has
 * finished, the machine either pays the WinTable amount at the current rung or re-enables the
 * valid guess buttons.
 */
using UnityEngine;

namespace Engine
{
    /// <summary>
    /// The higher/lower ladder: cards run 2 to 14 (ace); a right guess climbs a rung, and a wrong
    /// guess or the top rung ends the round with the current rung's amount.
    /// </summary>
    public class HiLoBonusMachine : IBonusMachine
    {
        private readonly HiLoConfig config;
        private IHiLoBonusView view;
        private int card;
        private int rung;
        private bool over;

        public HiLoBonusMachine(HiLoConfig config)
        {
            this.config = config;
        }

        public double Win { get; private set; }

        public void Start(IBonusView bonusView)
        {
            view = (IHiLoBonusView)bonusView;
            view.OnHiLoChoice += Choose;
            view.OnDisplayCompleted += DisplayCompleted;
            view.Init(config.WinTable);
            view.SetButtonState(false, false, false, false);
            // Random.Range with ints excludes the upper bound, so the first card is 2 to 14
            // inclusive.
            card = Random.Range(2, 15);
            view.DisplayValue(card, true, false);
        }

        private void Choose(HiLoChoice choice)
        {
            view.SetButtonState(false, false, choice == HiLoChoice.High, choice == HiLoChoice.Low);
            // This draws 2 to 13, and any value at or above the current card is shifted up by one.
            // The next card is therefore 2 to 14 and never equals the current one. For example,
            // with card 7 a roll of 7 becomes 8, while a roll of 6 stays 6, so the guess can never
            // tie.
            var next = Random.Range(2, 14);
            if (next >= card)
            {
                next++;
            }
            var success = choice == HiLoChoice.High ? next > card : next < card;
            card = next;
            if (success)
            {
                rung++;
                view.UpdateRewards(rung);
            }
            // The round ends on a wrong guess or on reaching the last WinTable index.
            over = !success || rung == config.WinTable.Count - 1;
            view.DisplayValue(card, false, success);
        }

        private void DisplayCompleted()
        {
            if (over)
            {
                Win = config.WinTable[rung];
                view.GameOver(Win);
                return;
            }
            // Higher is disabled on an ace (14) and lower on a 2, since no card lies beyond
            // either.
            view.SetButtonState(card < 14, card > 2, false, false);
        }
    }
}
