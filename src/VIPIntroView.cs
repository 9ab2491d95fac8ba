/*
 * Panel for the dialog's congratulation intro: Show toggles the whole panel, and the write-only
 * BannerText copies one string into both banner meshes, skipping any that is unassigned.
 */
using UnityEngine;

[System.Serializable]
public class VIPIntroView 
{
    public GameObject View;
    public tk2dTextMesh BannerText1;
    public tk2dTextMesh BannerText2;
    public tk2dUIItem ContinueButton;

    public void Show(bool visible)
    {
        if (View != null)
        {
            View.SetActive(visible);
        }
    }

    public string BannerText
    {
        set
        {
            if (BannerText1 != null)
            {
                BannerText1.text = value;
            }
            if (BannerText2 != null)
            {
                BannerText2.text = value;
            }
        }
    }
}
