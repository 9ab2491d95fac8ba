using Engine;
using UnityEngine;

/// <summary>
/// What every bonus round's view shares: its config, its machine's name and the slot's game logic.
/// </summary>
public class BonusView : MonoBehaviour
{
    public string ConfigName;
    public string MachineName;
    public GameLogic GameLogic;

    protected BonusStateMachine StateMachine { get; set; }
}
