namespace Engine
{
    /// <summary>
    /// Runs one bonus round: starts the machine on the view, and when the view completes credits
    /// the win to the user, saves and resets the view.
    /// </summary>
    public class BonusStateMachine
    {
        private readonly IBonusMachine machine;
        private readonly User user;
        private readonly IBonusView view;

        public BonusStateMachine(IBonusMachine machine, User user, IBonusView view, GameLogic gameLogic)
        {
            this.machine = machine;
            this.user = user;
            this.view = view;
            view.OnComplete += Complete;
            machine.Start(view);
        }

        private void Complete()
        {
            user.Credits += machine.Win;
            UserManager.Instance.Save();
            view.Reset();
        }
    }
}
