/*
 * Loops a sprite animation that holds its last frame for DelayBetwin seconds before restarting.
 * StartPlay must run first to copy the public settings into the base animation and rebuild its
 * sprite list.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;



public class UISpriteAnimationEx : UISpriteAnimation
{
    public int FramesPerSecond;
    public float DelayBetwin;
    public string NamePrefix;

    private float currentDelay;

    public void StartPlay()
    {
        framesPerSecond = FramesPerSecond;
        namePrefix = NamePrefix;
        loop = true;
        RebuildSpriteList();
        Play();
    }

    protected override void Update()
    {
        // Once the last frame is reached, base.Update is skipped, so the frame stays put while
        // time accumulates. The counter is cleared after each restart.
        if (mIndex >= frames - 1)
        {
            currentDelay += Time.deltaTime;

            if (currentDelay >= DelayBetwin)
            {
                ResetToBeginning();
                currentDelay = 0;
            }
        }
        else
        {
            base.Update();
        }
    }

    IEnumerator RepeatCo()
    {
        while (true)
        {
            Play();
            yield return new WaitForSeconds(DelayBetwin);
        }
    }
}
