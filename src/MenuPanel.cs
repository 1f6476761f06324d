/*
 * Base for UI panels that appear and disappear through groups of NGUI tweeners. On first enable,
 * tweeners on this object and its children are collected by tweenGroup number into a show group
 * and an optional hide group. Each group is wrapped in a TweenGroup that waits on its longest
 * tween, then calls OnShowComplete or OnHideComplete by play direction. Show activates the object
 * and plays the show group forward. Hide plays the hide group forward, else the show group in
 * reverse, else deactivates at once. OnHideComplete deactivates the object, so overrides must call
 * the base.
 */
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(UIPanel))]
public class MenuPanel : MonoBehaviour
{
    #region Public methods

    /// <summary>
    /// Tween group number collected for showing; -1 gives the panel no show animation.
    /// </summary>
    public int showTweenGroup = -1;

    public int hideTweenGroup = -1;

    public MenuPanel prevScreen;
    #endregion

    private TweenGroup _showTweens;
    private TweenGroup _hideTweens;
    private bool _initialized;

    /// <summary>
    /// Groups are built only once, so tweeners added after the first enable are never picked up.
    /// </summary>
    private void OnEnable()
    {
        if (!_initialized)
            PrepareTweens();
    }

    private void PrepareTweens()
    {
        if (showTweenGroup > -1)
        {
            var tweens = GetComponentsInChildren<UITweener>();
            var tweenList = new List<UITweener>();
            foreach (var tween in tweens)
            {
                if (tween.tweenGroup == showTweenGroup)
                {
                    // Matching tweeners are disabled so they do not play on their own before Show
                    // starts them.
                    tween.enabled = false;
                    tweenList.Add(tween);
                }
            }
            tweens = GetComponents<UITweener>();
            foreach (var tween in tweens)
            {
                if (tween.tweenGroup == showTweenGroup)
                {
                    // The panel's own show tweeners are also snapped to their start pose, so it
                    // begins in its hidden look before the first Show.
                    tween.Sample(0.0f, true);
                    tween.enabled = false;
                    tweenList.Add(tween);
                }
            }

            if (tweenList.Count > 0)
                _showTweens = new TweenGroup(tweenList.ToArray(), OnShowComplete, OnHideComplete);
        }

        if (hideTweenGroup > -1)
        {
            var tweens = GetComponentsInChildren<UITweener>();
            var tweenList = new List<UITweener>();
            foreach (var tween in tweens)
            {
                if (tween.tweenGroup == hideTweenGroup)
                {
                    tween.enabled = false;
                    tweenList.Add(tween);
                }
            }

            tweens = GetComponents<UITweener>();
            foreach (var tween in tweens)
            {
                if (tween.tweenGroup == hideTweenGroup)
                {
                    tween.enabled = false;
                    tweenList.Add(tween);
                }
            }

            if (tweenList.Count > 0)
                _hideTweens = new TweenGroup(tweenList.ToArray(), OnHideComplete, OnShowComplete);
        }

        _initialized = true;
    }

    public virtual void Show()
    {
        // Activating first matters. On the first Show it triggers OnEnable, which builds the
        // groups checked next, and tweeners only update on an active object.
        gameObject.SetActive(true);
        if (_showTweens != null)
            _showTweens.Show();
    }

    public void ShowImmediate()
    {
        gameObject.SetActive(true);
        if (_showTweens != null)
            _showTweens.ShowImmediate();
    }

    public virtual void Hide()
    {
        // The object stays active while tweens run; OnHideComplete deactivates it when the longest
        // tween finishes.
        if (_hideTweens != null)
            _hideTweens.Show();
        else if (_showTweens != null)
            _showTweens.Hide();
        else
            gameObject.SetActive(false);
    }

    public void HideImmediate()
    {
        // Same fallback order as Hide, but the end pose is sampled at once and the completion
        // handler runs before this returns.
        if (_hideTweens != null)
            _hideTweens.ShowImmediate();
        else if (_showTweens != null)
            _showTweens.HideImmediate();
        else
            gameObject.SetActive(false);
    }

    protected virtual void OnShowComplete()
    { }

    protected virtual void OnHideComplete()
    {
        // This ends a tweened Hide; with no tween groups, Hide deactivates directly instead.
        gameObject.SetActive(false);
    }
}

/// <summary>
/// Plays a set of tweeners together and reports completion once, through the tween with the largest
/// duration plus delay. For example, a 0.3s tween with 0.2s delay and a 0.4s tween give 0.5 versus
/// 0.4, so the first tween's finish fires the callback.
/// </summary>
class TweenGroup
{
    private UITweener[] _tweens;
    private System.Action _onGroupShown;
    private System.Action _onGroupHidden;

    public TweenGroup(UITweener[] tweens, System.Action onGroupShown, System.Action onGroupHidden)
    {
        _tweens = tweens;
        _onGroupShown = onGroupShown;
        _onGroupHidden = onGroupHidden;

        var longestTimeSpan = 0.0f;
        UITweener longestTween = null;

        foreach (var tween in _tweens)
        {
            // Strict > keeps the earlier tween on ties. Tweens with zero total time never qualify,
            // so a group of only those gets no finish callback.
            if ((tween.duration + tween.delay) > longestTimeSpan)
            {
                longestTimeSpan = tween.duration + tween.delay;
                longestTween = tween;
            }
        }

        if (longestTween != null)
        {
            longestTween.AddOnFinished(OnTweenFinished);
        }
    }

    private void OnTweenFinished()
    {
        // Show and Hide play every tween in the same direction, so the first tween's direction
        // tells which callback to run.
        if (_tweens[0].direction == AnimationOrTween.Direction.Reverse)
            _onGroupHidden();
        else
            _onGroupShown();
    }

    public void Show()
    {
        foreach (var tween in _tweens)
        {
            // Resetting to the start pose before PlayForward makes each Show replay from the
            // beginning, even after a half-finished run.
            tween.Sample(0.0f, true);
            tween.enabled = true;
            tween.PlayForward();
        }
    }

    public void ShowImmediate()
    {
        foreach (var tween in _tweens)
        {
            // Disabling keeps the tweener from moving off the sampled pose on its next update.
            tween.enabled = false;
            tween.Sample(1.0f, true);
        }

        _onGroupShown();
    }

    public void Hide()
    {
        foreach (var tween in _tweens)
        {
            tween.enabled = true;
            tween.PlayReverse();
        }
    }

    public void HideImmediate()
    {
        foreach (var tween in _tweens)
        {
            tween.enabled = false;
            tween.Sample(0.0f, true);
        }

        _onGroupHidden();
    }
}
