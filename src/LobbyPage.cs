/*
 * Builds one card per machine name in a LobbyLayoutConfig, spaced along x. Each card is bound to
 * the bundle chosen by the user's "Bundles" experiment bucket. Card clicks are forwarded through
 * OnCardClick, and ShineRandom highlights one card.
 */
using System;
using Engine;
using UnityEngine;

/// <summary>
/// One page of machine cards, laid out in a row.
/// </summary>
public class LobbyPage : MonoBehaviour
{
    public DownloadableLobbyCard CardPrefab;
    public float CardSpacing;
    public GameObject Shine;

    /// <summary>
    /// Starts empty, so ShineRandom before Populate does nothing.
    /// </summary>
    private DownloadableLobbyCard[] Cards = new DownloadableLobbyCard[0];

    public event Action<LobbyCard> OnCardClick;

    public void Populate(LobbyLayoutConfig layout)
    {
        var bundles = UserManager.Instance.User.LastBundleConfig;
        var experiment = UserManager.Instance.GetExperiment("Bundles");
        Cards = new DownloadableLobbyCard[layout.Machines.Count];
        for (int i = 0; i < Cards.Length; i++)
        {
            var card = Instantiate(CardPrefab);
            card.transform.parent = transform;
            // Card i sits at i * CardSpacing; with a spacing of 200 the cards sit at 0, 200, 400.
            card.transform.localPosition = new Vector3(i * CardSpacing, 0f, 0f);
            card.GetComponent<tk2dSprite>().SetSprite(layout.Machines[i]);
            card.Bundle = bundles.GetBundle(layout.Machines[i], experiment);
            // Captures this iteration's card. OnCardClick is invoked without a null check, so a
            // listener must be attached before any card is clicked.
            card.GetComponent<tk2dUIItem>().OnClick += () => OnCardClick(card);
            Cards[i] = card;
        }
    }

    /// <summary>
    /// Moves the shine onto a random card.
    /// </summary>
    public void ShineRandom()
    {
        // On an empty page index 0 would be out of range.
        if (Cards.Length > 0)
        {
            Shine.transform.localPosition = Cards[UnityEngine.Random.Range(0, Cards.Length)].transform.localPosition;
            Shine.SetActive(true);
        }
    }
}
