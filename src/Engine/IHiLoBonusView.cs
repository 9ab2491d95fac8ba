using System;
using System.Collections.Generic;

namespace Engine
{
    /// <summary>
    /// What the HiLo machine calls on its view, and the view's events it listens to.
    /// </summary>
    public interface IHiLoBonusView : IBonusView
    {
        event Action OnDisplayCompleted;

        event Action<HiLoChoice> OnHiLoChoice;

        void Init(List<double> winTable);

        void DisplayValue(int value, bool initial, bool success);

        void SetButtonState(bool higher, bool lower, bool highSelected, bool lowSelected);

        void UpdateRewards(int pos);

        void GameOver(double amount);
    }
}
