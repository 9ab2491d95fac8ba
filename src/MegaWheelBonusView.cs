/*
 * Spins a prize wheel on the physics step: a click resets the wheel, plans when to start braking,
 * and then FixedUpdate speeds it up, caps its speed, slows it down and stops it. Speed is in
 * radians per fixed update and is clamped between zero and MaxSpeed. The spin always ends at
 * MaxDuration seconds, and OnComplete is raised then. Populate must run before a spin, because it
 * sets the slice angle used to plan the stop and lays the payout labels around the wheel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

using Engine;
using Holoville.HOTween;
using Holoville.HOTween.Core;

using UnityEngine;

public class MegaWheelBonusView : BonusView, IBonusView
{
    private const float TwoPI = Mathf.PI * 2f;
    private const float SymbolDistance = 650f;

    /// <summary>
    /// Speed change per fixed update; going from MaxSpeed to zero at Deceleration takes 0.1 / 0.001
    /// = 100 updates, matching UpdatesNeededToStop.
    /// </summary>
    private const float Acceleration = 0.003f;
    private const float Deceleration = 0.001f;
    private const float DecelerationTime = 2f;
    public const float MaxSpeed = 0.1f;
    private const float MaxDuration = 8f;           //seconds
    private const float UpdatesNeededToStop = 100;
    private const float DistanceTraveledInStopTime = 5f;

    #region Vars

    public tk2dSprite WheelSprite;
    public tk2dSprite WheelTicker;
    public tk2dUIItem SpinButton;
    public tk2dTextMesh[] PayoutText;

    private MegaWheelConfig Config;
    private MegaWheelBonusMachine Machine;
    private double[] Payouts;
    private float WheelSliceRads;

    private bool IsSpinning;
    private bool IsSlowing;
    private float RotationInRadians;
    private float Speed;     //RadiansPerFixedUpdate
    private float ElapsedTime;
    private float StoppingPoint;
    private int StopIndex;
    private float WhenToStopSpinning;

    public event Action OnComplete;

    #endregion
    // Use this for initialization

    private void Start()
    {
        TextAsset configAsset = null;
        if (SlotLoader.LatestLoader != null)
        {
            configAsset = SlotLoader.LatestLoader.Bundle.LoadAsset(ConfigName) as TextAsset;
        }
        else
        {
            configAsset = Resources.Load(ConfigName) as TextAsset;
        }
        Stream configStream = new MemoryStream(configAsset.bytes);

        Config = MegaWheelConfig.FromFile(configStream);
        Machine = new MegaWheelBonusMachine(Config);
        StateMachine = new BonusStateMachine(Machine, UserManager.Instance.User, this, GameLogic);

        if (SpinButton != null)
        {
            SpinButton.OnClick += SpinButton_OnClick;
        }
    }

    private void SpinButton_OnClick()
    {
        // Clicks during a spin are ignored.
        if (IsSpinning)
        {
            return;
        }

        ResetWheel();

        StopIndex = 0;

        //rotate to the position connected to the desired payout
        var rotationNeeded = TwoPI - (StopIndex * WheelSliceRads);
        // The wheel was just reset to zero, so with StopIndex 0 this distance is a full turn, 2π.
        var distanceToTravel = Mathf.Abs(rotationNeeded - RotationInRadians);

        //first we have to cap the maxmimum speed and figure out how long it will take to reach full speed
        //but also the wheel should spin at full speed for a little while
        var timeToMaxSpeed = 1 / Acceleration * MaxSpeed;
        //and then calculate how long that will take
        var timeToMaxSpeedInSeconds = timeToMaxSpeed * Time.fixedDeltaTime;
        //now figure out how long it will take to accelerate to top speed to calculate how 
        //far it will turn before it reaches max

        //additionally we want to reserve some time at the end to decelerate
        var durationOfDeceleration = UpdatesNeededToStop * Time.fixedDeltaTime;
        //but lets also make sure we have a bit of time without any acceleration between the acceleration to max speed and deceleration
        var timeToStopCompletely = durationOfDeceleration * (MaxSpeed * (1 / Time.fixedDeltaTime)) / 2f;


        //distance spent turning at max speed before slowing down
        var durationAtFullSpeed = distanceToTravel / MaxSpeed * Time.fixedDeltaTime;


        // With a 0.02 s fixed step, the time to reach full speed is about 0.667 s, braking takes 2
        // s and a full turn at top speed takes about 1.257 s, which leaves about 4.077 s here.
        float constantSpeedDuration = MaxDuration - timeToMaxSpeedInSeconds - durationOfDeceleration - durationAtFullSpeed;

        // Adding the terms back makes this equal to MaxDuration minus durationOfDeceleration (6 s
        // in the example above). The check below can therefore only trip through rounding.
        WhenToStopSpinning = timeToMaxSpeedInSeconds + durationAtFullSpeed + constantSpeedDuration;
        if (WhenToStopSpinning + durationOfDeceleration > MaxDuration)
        {
            Debug.Log("MT - We have a problem: " + (WhenToStopSpinning + durationOfDeceleration));
        }

        IsSpinning = true;
    }

    IEnumerator SpinWheel()
    {
        yield return null;
    }

    private void FixedUpdate()
    {
        if (!IsSpinning)
        {
            return;
        }

        // Inside FixedUpdate, Time.deltaTime returns the fixed step.
        ElapsedTime += Time.deltaTime;

        if (!IsSlowing)
        {
            // Braking starts on the first step within one fixed step of the planned time, and it
            // never switches off again during the spin.
            if (Mathf.Abs(WhenToStopSpinning - ElapsedTime) <= Time.fixedDeltaTime)
            {
                IsSlowing = true;
            }
            else
            {
                Debug.Log(ElapsedTime + " looking for " + WhenToStopSpinning);
            }
        }

        if (IsSlowing)
        {
            Speed -= Deceleration;
        }
        else
        {
            Speed += Acceleration;
        }

        if (Speed < 0)
        {
            Speed = 0f;
        }
        else if (Speed > MaxSpeed)
        {
            Speed = MaxSpeed;
        }

        // Rotation decreases each step and is kept within [0, 2π).
        RotationInRadians = NormalizeRadians(RotationInRadians - Speed);
        WheelSprite.transform.localRotation = Quaternion.AngleAxis(RotationInRadians * Mathf.Rad2Deg, Vector3.forward);

        // The spin ends on time alone, whether or not Speed has reached zero.
        if (ElapsedTime >= MaxDuration)
        {
            Debug.Log("MT - Stopped at speed: " + Speed + " with fixed update time of " + Time.deltaTime);
            IsSpinning = false;
            if (OnComplete != null)
            {
                OnComplete();
            }
        }
    }

    /// <summary>
    /// Maps any angle into [0, 2π); for example, -0.1 becomes about 6.183, and exactly 2π becomes
    /// 0.
    /// </summary>
    private float NormalizeRadians(float rads)
    {
        if (rads < 0)
        {
            while (rads < 0)
            {
                rads += TwoPI;
            }
        }
        else if (rads > 0)
        {
            while (rads >= TwoPI)
            {
                rads -= TwoPI;
            }
        }

        return rads;
    }

    private void ResetWheel()
    {
        IsSpinning = IsSlowing = false;
        ElapsedTime = 0f;
        Speed = 0f;
        RotationInRadians = 0f;
        WheelSprite.transform.localRotation = Quaternion.AngleAxis(RotationInRadians * Mathf.Rad2Deg, Vector3.forward);
        StoppingPoint = 0f;
    }

    public void Populate(List<double> slicePayouts)
    {
        Payouts = slicePayouts.ToArray();
        // The slice angle is set before the count check, so it is updated even when the labels are
        // not laid out.
        WheelSliceRads = TwoPI / slicePayouts.Count;
        if (slicePayouts.Count != PayoutText.Length)
        {
            Debug.LogError("MegaWheel Config defines " + slicePayouts.Count + " items on the wheel but the wheel prefab has " + PayoutText.Length + " Payout Textfields");
            return;
        }

        var offset = WheelSliceRads / 2f;
        float theta = 0;

        for (var i = 0; i < PayoutText.Length; i++)
        {
            PayoutText[i].text = slicePayouts[i].ToString();

            // Each label sits at the centre angle of its slice; with 8 slices, slice 0 is at about
            // 0.393 rad, which puts it at roughly (249, 600).
            theta = (i * WheelSliceRads) + offset;
            // Using sin for x and cos for y puts angle 0 straight up, with larger angles toward
            // +x.
            PayoutText[i].transform.localPosition = new Vector3(SymbolDistance * Mathf.Sin(theta), SymbolDistance * Mathf.Cos(theta));
            // Rotating by minus theta keeps each label's top pointing away from the wheel centre.
            PayoutText[i].transform.localRotation = Quaternion.AngleAxis(-theta * Mathf.Rad2Deg, Vector3.forward);
        }
    }
    public void Reset()
    {
    }
}
