/*
 * Builds a horizontally paged carousel of lobby cards from a list of items. Each card's prefab is
 * picked by the item's type, and items are dropped when their experiment variant, cross-promotion
 * or sale doesn't qualify. Kept cards sit Spacing apart in the scroll area's content container,
 * and the page size and content length are set so each card is one page. A looping coroutine and
 * the two arrow buttons both move pages through TryAdvancePage, which wraps around and tweens the
 * container. An image that arrives later reaches the cross-promo card kept in CrossPromoCard
 * through SetCrossPromoImage.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using Engine;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class LobbyCarousel : MonoBehaviour
{
    /// <summary>
    /// Inspector pairing of a carousel type with the prefab instantiated for items of that type.
    /// </summary>
    [Serializable]
    public class CarouselPrefabMap
    {
        public CarouselType CarouselType;
        public GameObject Prefab;
    }

    public tk2dUIScrollableArea ScrollArea;
    public tk2dUIItem LeftScrollArrow;
    public tk2dUIItem RightScrollArrow;
    public CarouselPrefabMap[] PrefabMapping;

    public Action<CrossPromotion> OnCrossPromoClick { get; set; }
    /// <summary>
    /// Distance between cards in local units; also used as the scroll page size, so the page math
    /// in TryAdvancePage assumes one card per page.
    /// </summary>
    public float Spacing = 18F;

	/// <summary>
	/// Serves both as the coroutine's wait interval and as the minimum time since the last advance
	/// before an automatic advance.
	/// </summary>
	private static TimeSpan DisplayDuration = TimeSpan.FromSeconds(6);

    /// <summary>
    /// True while a page tween runs; further advance requests are ignored until its OnComplete
    /// clears it.
    /// </summary>
    private bool IsScrolling { get; set; }
    private List<GameObject> Cards { get; set; }
    private CarouselCrossPromoLogic CrossPromoCard { get; set; }
    /// <summary>
    /// Stamped by every advance, manual or automatic, so a manual click postpones the next
    /// automatic one.
    /// </summary>
    private DateTime LastAdvanced { get; set; }
    private IEnumerator CarouselCoroutine { get; set; }



    // Use this for initialization
    void Start()
    {

    }

    /// <summary>
    /// Has an effect only after Populate has created a cross-promo card; before that, the config
    /// and texture are not kept.
    /// </summary>
    public void SetCrossPromoImage(CrossPromotion crossPromo, Texture2D texture)
    {
        if (CrossPromoCard != null)
        {
            CrossPromoCard.Config = crossPromo;
            CrossPromoCard.SetTexture(texture);
        }
    }

    /// <summary>
    /// Items keep their list order, and filtered items take no slot. For example, with three items
    /// where the second is rejected, cards land at offsets 0 and Spacing and the content length
    /// becomes 2 * Spacing.
    /// </summary>
    public void Populate(List<LobbyCarouselItem> carouselItems)
    {
        if (carouselItems == null)
        {
            return;
        }

        // Cleanup any existing items.
        if (Cards != null)
        {
            foreach (var card in Cards)
            {
                Destroy(card);
            }
        }
        if (ScrollArea == null)
        {
            return;
        }

        Cards = new List<GameObject>();
        var offset = 0F;
        foreach (var item in carouselItems)
        {
            if (item == null)
            {
                continue;
            }

            GameObject prefab = null;
            // The first entry matching the item's type wins; later duplicates are ignored.
            foreach (var map in PrefabMapping)
            {
                if (map.CarouselType == item.CarouselType)
                {
                    prefab = map.Prefab;
                    break;
                }
            }
            if (prefab == null)
            {
                Debug.LogError("Unable to find carousel prefab for " + item.CarouselType);
                continue;
            }

            // Check if this sale should be shown
            if (!string.IsNullOrEmpty(item.Experiment))
            {
                // Variant -1 accepts any non-zero variant, while any other value must match
                // exactly. For a user in variant 2, items with Variant -1 or 2 show and an item
                // with Variant 1 is skipped.
                var variant = UserManager.Instance.GetExperiment(item.Experiment);
                if (item.Variant == -1)
                {
                    // Any variant other than control is sufficient.
                    if (variant == 0)
                    {
                        continue;
                    }
                }
                else if (item.Variant != variant)
                {
                    // Only the specified variant will be shown.
                    continue;
                }
            }

            // The card is created before the type checks, so rejected cross-promo and sale cards
            // are destroyed right after creation.
            var cardGO = Instantiate(prefab);
            cardGO.transform.parent = ScrollArea.contentContainer.transform;
            cardGO.transform.localPosition = new Vector3(offset, 0F, 0F);

            if (item.CarouselType == CarouselType.CrossPromo)
            {
                CrossPromotion crossPromo;
                // A cross-promo card is kept only when a cross-promotion exists and it has a
                // carousel image URL.
                if (!LobbyBaseBehaviour.TryGetCrossPromo(out crossPromo) ||
                    string.IsNullOrEmpty(crossPromo.CarouselImageURL))
                {
                    // Destroy the GO.
                    Destroy(cardGO);
                    continue;
                }

                CrossPromoCard = cardGO.GetComponent<CarouselCrossPromoLogic>();
                if (CrossPromoCard != null)
                {
                    // Logs the click, then forwards to OnCrossPromoClick, which is read at click
                    // time so it can be assigned after Populate.
                    CrossPromoCard.OnClick += p =>
                    {
                        StatsManager.Instance.LogEvent(
                            "clickCarousel",
                            new Dictionary<string, object>()
                            {
                                { "item", "CrossPromo" },
                            });
                        if (this.OnCrossPromoClick != null)
                        {
                            this.OnCrossPromoClick(p);
                        }
                    };
                }
            }
            else if(item.CarouselType == CarouselType.Sale)
            {
                if(SaleManager.Instance.ActiveSale == null)
                {                    
                    // Destroy the GO.
                    Destroy(cardGO);
                    continue;
                }

                var saleCarouselScript = cardGO.GetComponent<SaleLobbyLogic>();
                if (saleCarouselScript != null && saleCarouselScript.SaleButton != null)
                {
                    saleCarouselScript.SaleButton.OnClick += () =>
                    {
                        StatsManager.Instance.LogEvent(
                            "clickCarousel",
                            new Dictionary<string, object>()
                            {
                                { "item", "Sale" },
                            });
                    };
                }
            }

            Cards.Add(cardGO);
            // Offset grows only for kept cards, so it ends as the number of cards times Spacing.
            offset += Spacing;
        }

        if (ScrollArea != null)
        {
            ScrollArea.PageSize = Spacing;
            ScrollArea.ContentLength = offset;

            // Kill the looping coroutine if it exists.	
            if (CarouselCoroutine != null)
            {
                // Stops the previous loop so repopulating doesn't leave two auto-advancers
                // running.
                StopCoroutine(CarouselCoroutine);
                CarouselCoroutine = null;
            }

            // An offset of 0 means no cards, so no auto-advance loop is started.
            if (offset > 0F)
            {
                CarouselCoroutine = UpdateCarousel();
                StartCoroutine(CarouselCoroutine);
            }
        }

        if (LeftScrollArrow != null)
        {
            LeftScrollArrow.OnClick += () =>
            {
                TryAdvancePage(-1);
            };
        }
        if (RightScrollArrow != null)
        {
            RightScrollArrow.OnClick += () =>
            {
                TryAdvancePage(1);
            };
        }
    }

    private IEnumerator UpdateCarousel()
    {
        while (true)
        {
            // Checks once per DisplayDuration and skips a tick when an advance happened within the
            // last interval, so after a manual click the next automatic move can come up to nearly
            // two intervals later.
            yield return new WaitForSeconds((float)DisplayDuration.TotalSeconds);
            if (DateTime.Now - LastAdvanced >= DisplayDuration)
            {
                TryAdvancePage(1);
            }
        }
    }

    private void TryAdvancePage(int direction)
    {
        // Ignore if we are already scrolling.
        if (IsScrolling)
        {
            return;
        }

        if (Cards == null || Cards.Count == 0 || ScrollArea == null)
        {
            return;
        }

        var t = ScrollArea.contentContainer.transform;
        // Content scrolls left, so the page index is round(-x / PageSize); with x = -36 and
        // PageSize 18 this gives page 2. Rounding tolerates a container left between pages.
        var currentPage = (int)Mathf.Round(-t.localPosition.x / ScrollArea.PageSize);
        var nextPage = currentPage + direction;
        // Wraps at both ends: with three cards, page 2 + 1 becomes 0 and page 0 - 1 becomes 2.
        if (nextPage >= Cards.Count)
        {
            nextPage = 0;
        }
        if (nextPage < 0)
        {
            nextPage = Cards.Count - 1;
        }

        // Stamped before the tween starts, so the coroutine measures from the start of this move.
        LastAdvanced = DateTime.Now;
        IsScrolling = true;
        // Tweens the container over 0.2 s to x = -nextPage * PageSize, keeping y and z unchanged.
        HOTween.To(t, .2F, new TweenParms()
            .Prop("localPosition", new Vector3((nextPage * -ScrollArea.PageSize), t.localPosition.y, t.localPosition.z))
            .OnComplete((TweenEvent e) =>
            {
                IsScrolling = false;
            }));
    }
}
