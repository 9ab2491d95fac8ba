/*
 * Downloadable lobby card holding the sprite, play button and tier-teaser fields.
 */
using UnityEngine;

public class VIPLoungeCard : DownloadableLobbyCard
{
    public tk2dSprite CardSprite;
    public tk2dUIItem PlayButton;
    public tk2dSprite TierIcon; 
    public tk2dTextMesh Text;
}
