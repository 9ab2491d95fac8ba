using System;
using Engine;
using UnityEngine;

/// <summary>
/// The carousel's card for a cross-promotion: its image, and a click that hands on the promotion.
/// </summary>
public class CarouselCrossPromoLogic : MonoBehaviour
{
    public tk2dSprite Image;
    public tk2dUIItem Button;

    public CrossPromotion Config { get; set; }

    public event Action<CrossPromotion> OnClick;

    private void Start()
    {
        Button.OnClick += () =>
        {
            if (OnClick != null)
            {
                OnClick(Config);
            }
        };
    }

    public void SetTexture(Texture2D texture)
    {
        Image.SetSprite(texture.name);
    }
}
