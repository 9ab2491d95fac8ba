/*
 * Runs a pick-to-reveal bonus in which the player clicks hidden items until a preset sequence of
 * winning results is used up. Start loads the config and builds the machine and state machine.
 * InitWinnings must run before any pick, because it supplies the two result queues and the list of
 * spawned displays. Each click goes to Picked, which reveals the next winning entry at the clicked
 * spot. It then waits for a short white-flash tween before the next pick is accepted. The last
 * winning pick starts CompletionAnimation, which reveals the leftover non-winning results, shows
 * the payout dialog and raises OnComplete.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

using Engine;
using Holoville.HOTween;

using UnityEngine;

public class FindPairBonusView : BonusView, IBonusView
{
    #region Vars

    /// <summary>
    /// Clickable cover objects; each one's position is where a revealed result is placed, and it is
    /// hidden once revealed.
    /// </summary>
    public tk2dUIItem[] Items;
    public tk2dTextMesh WinningText;
    public GameObject ResultPrefab;
    private FindPairConfig Config;
    private FindPairBonusMachine Machine;
    /// <summary>
    /// Uniform scale applied to each result revealed by a pick.
    /// </summary>
    public float RewardScale;

    /// <summary>
    /// Only the final winning entry's Count is added here, so this holds the payout shown in the
    /// text and dialog.
    /// </summary>
    private double WinSoFar;
    private float flashAmount = 1.0f;
    private List<GameObject> TempAssets;
    private bool done;
    private Material curFadeMat;
    private Material curFadeTextMat;
    private bool ready;
    /// <summary>
    /// Results in the order they are revealed by picks; which item is clicked only decides where
    /// the result appears, not which result it is.
    /// </summary>
    private Queue<GraphicAndResource> Winnings;
    private Queue<GraphicAndResource> NonWinnings;
    private List<GameObject> FailImages;
    /// <summary>
    /// The earlier revealed display whose Count equals the final winning entry; it pulses together
    /// with the last pick at the end.
    /// </summary>
    private GameObject firstMatch;
    public event Action OnComplete;

    #endregion
    // Use this for initialization

    private void Start()
    {
        var configAsset = default(TextAsset);
        // Buckets 1 and 3 load the config asset whose name ends in "_b"; every other bucket loads
        // the plain ConfigName.
        int experimentBucket = UserManager.Instance.GetExperiment("E3");
        if (experimentBucket == 1 || experimentBucket == 3)
        {
            // A loaded bundle takes priority over Resources.
            if (SlotLoader.LatestLoader != null)
            {
                configAsset = SlotLoader.LatestLoader.Bundle.LoadAsset(ConfigName + "_b") as TextAsset;
            }
            else
            {
                configAsset = Resources.Load(ConfigName + "_b") as TextAsset;
            }
        }
        else
        {
            if (SlotLoader.LatestLoader != null)
            {
                configAsset = SlotLoader.LatestLoader.Bundle.LoadAsset(ConfigName) as TextAsset;
            }
            else
            {
                configAsset = Resources.Load(ConfigName) as TextAsset;
            }
        }
        Stream configStream = new MemoryStream(configAsset.bytes);

        Config = new FindPairConfig(configStream);
        Machine = new FindPairBonusMachine(Config);
        StateMachine = new BonusStateMachine(Machine, UserManager.Instance.User, this, GameLogic);

        foreach (tk2dUIItem item in Items)
        {
            // The per-iteration copy gives each click handler its own item.
            var currentItem = item;
            item.OnClick += () =>
            { 
                Picked(currentItem);
            };
        }
    }


    public void InitWinnings(Queue<GraphicAndResource> winnings, Queue<GraphicAndResource> nonWinnings)
    {
        FailImages = new List<GameObject>();
        Winnings = winnings;
        NonWinnings = nonWinnings;
        done = false;
        // ready gates input between pick animations, and done blocks all picks once the sequence
        // has completed.
        ready = true;

        foreach (tk2dUIItem item in Items)
        {
            item.gameObject.SetActive(true);
        }
        TempAssets = new List<GameObject>();
        WinSoFar = 0;
        WinningText.text = string.Empty;
        WinningText.Commit();
    }


    private void Picked(tk2dUIItem item)
    {
        // Only one pick is handled at a time: ready stays false until the flash tween below
        // finishes.
        if (ready && !done)
        {
            ready = false;
            GraphicAndResource win = Winnings.Dequeue();
            GameObject display = Instantiate(ResultPrefab, Vector3.zero, Quaternion.identity) as GameObject;
            display.transform.parent = item.transform.parent;
            display.transform.localPosition = new Vector3(item.transform.localPosition.x, item.transform.localPosition.y, item.transform.localPosition.z + 1);
            TempAssets.Add(display);
            // Only "Credits" entries set the label and sprite; any other name keeps the prefab's
            // default text and sprite.
            if (win.Name == "Credits")
            {
                display.GetComponentInChildren<tk2dTextMesh>().text = win.Count.ToString();
                display.GetComponentInChildren<tk2dSprite>().SetSprite(win.Graphic);
                SlotsAudioManager.Instance.PlaySound("GetCoin", MachineName);
            }
            display.GetComponentInChildren<tk2dTextMesh>().Commit();
            display.transform.localScale = new Vector3(RewardScale, RewardScale, RewardScale);
            curFadeMat = display.GetComponentInChildren<tk2dSprite>().GetComponent<Renderer>().material;
            curFadeTextMat = display.GetComponentInChildren<tk2dTextMesh>().GetComponent<Renderer>().material;
            // Both materials get the flash shader so that FlashAmount can drive their "_Amount"
            // value.
            curFadeMat.shader = Shader.Find("Custom/tk2d/WhiteFlashBlendVertexColor");
            curFadeTextMat.shader = Shader.Find("Custom/tk2d/WhiteFlashBlendVertexColor");
            item.gameObject.SetActive(false);
            FlashAmount = 1.0f;
            // The tween sets the property by its string name, so renaming FlashAmount breaks the
            // flash and leaves ready false.
            HOTween.To(this, 0.5f, new TweenParms().Prop("FlashAmount", 0.0f, false).OnComplete(
            () =>
            {
                ready = true;
            }));
            // An empty queue after the dequeue means this was the final winning pick.
            if (Winnings.Count == 0)
            {
                WinSoFar += win.Count;
                WinningText.text = Util.CreditFormat(WinSoFar);
                WinningText.Commit();
                if (Config.Name == "ChineseGarden")
                {
                    if (win.Graphic == "koi_1")
                    {
                        UserManager.Instance.SetQuestResource("ChineseGarden_Bonus_Gold", 1, true);
                    }
                    if (win.Graphic == "koi_4")
                    {
                        UserManager.Instance.SetQuestResource("ChineseGarden_Bonus_Spotted", 1, true);
                    }
                    if (win.Graphic == "koi_5")
                    {
                        UserManager.Instance.SetQuestResource("ChineseGarden_Bonus_Red", 1, true);
                    }
                }
                StartCoroutine(CompletionAnimation(firstMatch, display));
            }
            else
            {
                // This compares the pick with the last entry left in the queue, which is the final
                // winning result. For example, with Counts [50,100,50], the first pick (50)
                // matches and becomes firstMatch, the second (100) does not, and the third empties
                // the queue. If several earlier picks match, the latest one wins.
                if (Winnings.ToArray()[Winnings.Count - 1].Count == win.Count)
                {
                    firstMatch = display;
                }
            }
        }
    }

    public float FlashAmount
    {
        get
        {
            return this.flashAmount;
        }
        // The setter writes into the materials of the most recent pick, so it may only be set
        // after Picked has assigned them.
        set
        {
            this.flashAmount = value;
            curFadeMat.SetFloat("_Amount", value);
            curFadeTextMat.SetFloat("_Amount", value);
        }
    }

    /// <summary>
    /// Hides every item that is still covered and shows a half-transparent non-winning result in
    /// its place while entries remain; items beyond the queue's length are just hidden.
    /// </summary>
    private void DisplayHidden()
    {
        foreach (tk2dUIItem item in Items)
        {
            if (item.gameObject.activeSelf)
            {
                item.gameObject.SetActive(false);
                if (NonWinnings.Count > 0)
                {
                    GraphicAndResource win = NonWinnings.Dequeue();
                    GameObject display = Instantiate(ResultPrefab, Vector3.zero, Quaternion.identity) as GameObject;
                    display.transform.parent = item.transform.parent;
                    display.transform.localPosition = new Vector3(item.transform.localPosition.x, item.transform.localPosition.y, item.transform.localPosition.z + 1);
                    TempAssets.Add(display);
                    display.GetComponentInChildren<tk2dTextMesh>().text = win.Count.ToString();
                    display.GetComponentInChildren<tk2dSprite>().SetSprite(win.Graphic);
                    display.GetComponentInChildren<tk2dSprite>().color = new Color(1, 1, 1, 0.5f);
                    display.GetComponentInChildren<tk2dTextMesh>().Commit();
                }
            }
        }
    }

    private IEnumerator CompletionAnimation(GameObject first, GameObject second)
    {
        // Setting done here blocks further picks for the whole animation.
        done = true;
        ready = false;
        yield return new WaitForSeconds(1);
        // Both matched displays pulse to 1.2 scale endlessly until they are killed three seconds
        // later.
        Tweener matchLoop = HOTween.To(first.transform, 1.0f, new TweenParms().Prop("localScale", new Vector3(1.2f, 1.2f, 1.2f)).Loops(-1, LoopType.Yoyo));
        Tweener match2Loop = HOTween.To(second.transform, 1.0f, new TweenParms().Prop("localScale", new Vector3(1.2f, 1.2f, 1.2f)).Loops(-1, LoopType.Yoyo));
        DisplayHidden();

        yield return new WaitForSeconds(3);
        matchLoop.Kill();
        match2Loop.Kill();
        GameLogic.DisplayFreeSpinDialog(WinSoFar);
        yield return new WaitForSeconds(3);
        // Scales are set back to one before completion is raised.
        first.transform.localScale = Vector3.one;
        second.transform.localScale = Vector3.one;
        RaiseComplete();
        yield return null;
    }

    public void Reset()
    {
        // Spawned displays are destroyed and the list is dropped, so InitWinnings must build a new
        // list before the next Picked call.
        if (TempAssets != null)
        {
            TempAssets.ForEach(t => Destroy(t));
            TempAssets = null;
        }
        foreach (tk2dUIItem item in Items)
        {
            item.GetComponent<tk2dSprite>().color = Color.white;
            item.gameObject.SetActive(true);
        }
        WinningText.text = string.Empty;
        WinningText.Commit();
    }

    private void RaiseComplete()
    {
        if (OnComplete != null)
        {
            OnComplete();
        }
    }

}
