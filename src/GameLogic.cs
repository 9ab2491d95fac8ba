using Engine;
using UnityEngine;

/// <summary>
/// The slot's side of a bonus round: the dialog that shows what it won.
/// </summary>
public class GameLogic : MonoBehaviour
{
    public GameObject WinDialog;
    public tk2dTextMesh WinText;

    public void DisplayFreeSpinDialog(double amount)
    {
        WinText.text = Util.CreditFormat(amount);
        WinText.Commit();
        WinDialog.SetActive(true);
    }
}
