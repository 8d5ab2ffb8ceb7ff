/*
 * Keeps an ordered list of tutorial steps in which the current step is the first one not yet done,
 * so completing steps in order walks the chain. The chain counts as done when no undone step is
 * left, which includes an empty chain, and it is active only while flagged active and not done.
 * Changes to Done or Active, and the step that completes the chain, make TutorialController
 * recheck its multichains. Completion also reports the stage to the server and sends
 * tutorial-completion analytics events.
 */
using UnityEngine;
using System.Collections.Generic;
using Facebook.Unity;

public class TutorialChain
{
    public eTutorChain          Type;
    public eTutorMultiChain     MultichainType;
    private List<TutorialStep>  _steps = new List<TutorialStep>();
    private bool                _active;

    public bool Done
    {
        get { return GetCurrentStep() == null; }
        set
        {
            // Setting this to false resets every step, so the first step becomes current again.
            foreach (var step in _steps)
            {
                step.Done = value;
            }
            MonoBehaviourSingleton<TutorialController>.Instance.CheckMultichains();
        }
    }

    public bool Active
    {
        get { return _active && !Done; }
        set
        {
            _active = value;
            MonoBehaviourSingleton<TutorialController>.Instance.CheckMultichains();

        }
    }
    
    public bool IsFirst(TutorialStep step)
    {
        // Throws on a chain with no steps.
        return _steps[0] == step;
    }

    public void AddStep(TutorialStep step)
    {
        _steps.Add(step);
    }
    
    public TutorialStep GetCurrentStep()
    {
        foreach (var step in _steps)
        {
            if (!step.Done)
                return step;
        }
        return null;
    }
    
    public TutorialStep GetPrevStep()
    {
        for (int i=0;i<_steps.Count;i++)
        {
            if (!_steps[i].Done)
            {
                // Returns null both when the first step is still current and when all steps are
                // done.
                if (i == 0)
                    return null;
                else
                    return _steps[i-1];
            }
        }
        return null;
    }
    
    public TutorialStep StepForType(eTutorStep type)
    {
        foreach (var step in _steps)
        {
            if (step.Type == type)
                return step;
        }
        return null;
    }
    
    public void CurrentStepDone()
    {
        var step = GetCurrentStep();
        if (step != null)
        {
            step.Done = true;

            // Done is read again after the step is marked, so this branch runs only for the step
            // that finishes the chain.
            if (Done)
            {
                Debug.Log("Done: " + Type.ToString());
                SFSllxll.Instance.UpdateTutoriaStage(Type.ToString());

                var fb_evt_data = new Dictionary<string,object>() {
                    [ AppEventParameterName.ContentType ] = Type.ToString(),

                };
                FB.LogAppEvent(
                    "fb_mobile_tutorial_completion",
                    parameters: fb_evt_data
                );

                var af_evt_data = new Dictionary<string, string>();
                af_evt_data.Add("af_content_type", Type.ToString());
                AppsFlyer.trackRichEvent("af_tutorial_completion", af_evt_data);
                MonoBehaviourSingleton<TutorialController>.Instance.CheckMultichains();
            }   
        }
    }

}
