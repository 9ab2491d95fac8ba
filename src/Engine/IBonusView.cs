/*
 * Events and reset shared by every bonus round's view.
 */
using System;

namespace Engine
{
    public interface IBonusView
    {
        event Action OnComplete;

        void Reset();
    }
}
