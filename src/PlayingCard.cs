/*
 * Shows a card's value and suit and flips it in two timed halves. The face is swapped while the
 * card is edge-on.
 */
using System;
using Holoville.HOTween;
using UnityEngine;

/// <summary>
/// A card with its value and suit on the face; it flips by turning edge-on and back.
/// </summary>
public class PlayingCard : MonoBehaviour
{
    public GameObject Face;
    public GameObject Back;
    public tk2dTextMesh ValueText;
    public tk2dSprite SuitSprite;

    public void SetCard(string value, CardSuit suit)
    {
        ValueText.text = value;
        ValueText.Commit();
        SuitSprite.SetSprite(suit.ToString());
    }

    public void FlipTo(bool faceUp, Action onDone, bool immediate)
    {
        if (immediate)
        {
            // Immediate mode swaps the face and calls onDone synchronously.
            ShowFace(faceUp);
            onDone();
            return;
        }
        // The card turns to 90 degrees about y in 0.25 s, where it is edge-on, then swaps its face
        // and turns back. onDone runs only after the second turn.
        HOTween.To(transform, 0.25f, new TweenParms().Prop("localRotation", new Vector3(0, 90, 0)).OnComplete(
            () =>
            {
                ShowFace(faceUp);
                HOTween.To(transform, 0.25f, new TweenParms().Prop("localRotation", Vector3.zero).OnComplete(
                    () => onDone()));
            }));
    }

    private void ShowFace(bool faceUp)
    {
        Face.SetActive(faceUp);
        Back.SetActive(!faceUp);
    }
}
