/*
 * A reel symbol: a UISprite that shows a MarkInfo, optionally with a sub-mark child sprite, and
 * runs the win effects. It listens to the controller's spin event and the static reel-stop event.
 * On a spin it clears effects, switches to the blur atlas when that atlas has the sprite, and
 * starts tilting in FixedUpdate; when its own reel stops, it sets a last tilt and goes back to the
 * sharp atlas. m_markInfo has to be set before OnStart, because SetRotation and the handlers read
 * it.
 */
using System;
using System.Collections;
using UnityEngine;

public class UIBarabanSprite : UISprite
{
    MarkInfo m_markInfo;
    /// <summary>
    /// Overlay created by CreateAnimation as a sibling of this sprite; ResetAnimation and
    /// StopAnimateExtra destroy it.
    /// </summary>
    UISpriteAnimation markAnimation;
    bool isRotate = false;
    /// <summary>
    /// Set once the wild flicker has started this spin, so AnimateExtra starts it only once;
    /// OnStartSpin clears it.
    /// </summary>
    bool isAnimate = false;
    protected override void Awake()
    {
        // Handlers run in subscription order, so ResetAnimation runs before OnStartSpin on each
        // spin. OnDestroy removes all three.
        UISlotController.OnSpinEvent += ResetAnimation;
        UISlotController.OnSpinEvent += OnStartSpin;
        UIBaraban.OnBarabanStop += OnBarabanStop;
    }

    protected override void OnStart()
    {
        SetRotation();
        // Reassigning the stored mark rebuilds the sub-mark child with the atlas the sprite now
        // holds.
        markInfo = m_markInfo;
    }

    void FixedUpdate()
    {
        // Tilts only while spinning; OnBarabanStop sets the final tilt once at rest.
        if (!isRotate) return;
        SetRotation();
    }

    public void SetRotation()
    {
        // Tilts about X in proportion to the local height, so rows above and below the centre lean
        // opposite ways: y = 143.33 gives about 10.75° for marks shown in three places and 37.8°
        // otherwise.
        if (m_markInfo.in3places)
        {
            transform.rotation = Quaternion.Euler(27.0f * transform.localPosition.y / 360.0f, 0.0f, 0.0f);
        }
        else
        {
            transform.rotation = Quaternion.Euler(95.0f * transform.localPosition.y / 360.0f, 0.0f, 0.0f);
        }
    }

    public MarkInfo markInfo
    {
        get
        {
            return m_markInfo;
        }
        set
        {
            m_markInfo = value;
            ResetAnimation();
            // Drops the previous sub-mark child before adding a new one.
            if (transform.childCount > 0)
            {
                Destroy(transform.GetChild(0).gameObject);
            }
            if (m_markInfo.subMarkInfo != null)
            {
                UISprite child;
                // A jackpot sub-mark is drawn at 1.3× and centred, at depth 7 on a wild and 6
                // otherwise; any other sub-mark is a 0.6× badge offset by (30, -50) at depth 6.
                if (m_markInfo.subMarkInfo.markType == EExtraMarkType.jackpot)
                {
                    if (m_markInfo.markType == EExtraMarkType.wild)
                    {
                        child = NGUITools.AddSprite(gameObject, atlas, m_markInfo.subMarkInfo.spriteName, 7);
                    }
                    else
                    {
                        child = NGUITools.AddSprite(gameObject, atlas, m_markInfo.subMarkInfo.spriteName, 6);
                    }
                    child.MakePixelPerfect();
                    child.transform.localScale = new Vector3(1.3f, 1.3f);
                }
                else
                {
                    child = NGUITools.AddSprite(gameObject, atlas, m_markInfo.subMarkInfo.spriteName, 6);
                    child.MakePixelPerfect();
                    child.transform.localScale = new Vector3(0.6f, 0.6f);
                    child.transform.localPosition = new Vector3(30, -50);
                }
            }

            // The base sprite sits at depth 5, under its child at 6; for a wild with a jackpot
            // sub-mark it goes to 8, above that child at 7.
            depth = 5;

            if (m_markInfo.subMarkInfo != null && m_markInfo.markType == EExtraMarkType.wild && m_markInfo.subMarkInfo.markType == EExtraMarkType.jackpot)
            {
                depth = 8;
            }
        }
    }

    public void Animate()
    {
        TweenMark.Begin(gameObject, transform.localScale);

        // Builds the frame overlay only once, and only for marks whose animation info has an
        // atlas.
        if (markAnimation == null && m_markInfo.animationInfo != null && m_markInfo.animationInfo.atlas != null)
        {
            StartCoroutine(CreateAnimation());
        }
    }

    internal IEnumerator AnimateExtra(EExtraMarkType animateType, int WildMultipleRnd = 0, bool subMark = false, bool delay = false)
    {
        // AnimateExtra restarts itself with delay set, which puts one second between repeats.
        if (delay)
        {
            yield return new WaitForSeconds(1.0f);
        }

        if (!isAnimate && animateType == EExtraMarkType.wild)
        {
            isAnimate = true;
            StartCoroutine(animateWild(WildMultipleRnd));
        }
        if (animateType != EExtraMarkType.wild)
        {


            // With a sub-mark only the child is animated: it is raised to depth 16 (17 on a wild
            // with a jackpot), tinted grey for a jackpot or scaled to 0.72 otherwise, then
            // returned to 6 or 7. If subMark is set but there is no child, nothing happens.
            if (subMark && transform.childCount > 0)
            {
                if (animateType == EExtraMarkType.jackpot && m_markInfo.markType == EExtraMarkType.wild)
                {
                    transform.GetChild(0).GetComponent<UISprite>().depth = 17;
                }
                else
                {
                    transform.GetChild(0).GetComponent<UISprite>().depth = 16; 
                }
                UITweener tween;
                if (animateType == EExtraMarkType.jackpot)
                {
                    tween = TweenColor.Begin(transform.GetChild(0).gameObject, 1.2f, Color.gray);
                    tween.animationCurve = SlotTweenManager.get_curve(ETweenType.elemet_win_sub);
                }
                else
                {
                    tween = TweenScale.Begin(transform.GetChild(0).gameObject, 1.2f, new Vector3(0.72f,0.72f,1f));
                    tween.animationCurve = SlotTweenManager.get_curve(ETweenType.elemet_win_sub);
                }
                // After each pass the effect repeats while the lines manager has no won lines.
                tween.SetOnFinished(delegate () {
                    if (animateType == EExtraMarkType.jackpot && m_markInfo.markType == EExtraMarkType.wild)
                    {
                        transform.GetChild(0).GetComponent<UISprite>().depth = 7;
                    }
                    else
                    {
                        transform.GetChild(0).GetComponent<UISprite>().depth = 6;
                    }
                if (UISlotController.instance.m_lines_manager.won_lines.Count == 0)  
                StartCoroutine(AnimateExtra(animateType, 0, true, true));
            });
            }
            else if (!subMark)
            {
                // Without a sub-mark the whole sprite shines, repeating in the same way while
                // there are no won lines.
                TweenMarkShine.Begin(gameObject, transform.localScale, delegate
            {
                if (UISlotController.instance.m_lines_manager.won_lines.Count < 1)
                    StartCoroutine(AnimateExtra(animateType, 0, false, true));
            });
            }
        }
    }
    IEnumerator animateWild(int WildMultipleRnd)
    {
        float AnimatedTime = 0,
     animationtime = 1.50f;

        // Waits shrink linearly from 0.25 s at t = 0 to 0.05 s at t = 1.5. The same value is both
        // waited and added, so the second wait is about 0.217 s, and the flicker speeds up until
        // the summed time passes 1.5 s.
        AnimationCurve curve = AnimationCurve.Linear(0, 0.25f, animationtime, 0.05f);


        for (int i = 0; AnimatedTime <= animationtime; i++)
        {
            switch (i % 2)
            {
                case 0: this.spriteName = "mark_wild_x5"; break;

                case 1: this.spriteName = "mark_wild_x10"; break;
            }
            SoundManager.PlayFX("wheel_click", true);
            yield return new WaitForSeconds(curve.Evaluate(AnimatedTime));
            AnimatedTime += curve.Evaluate(AnimatedTime);
        }

        // A value of 1 ends on x5 and 2 on x10; any other value keeps whichever name the flicker
        // showed last.
        switch (WildMultipleRnd)
        {
            case 1: this.spriteName = "mark_wild_x5"; break;

            case 2: this.spriteName = "mark_wild_x10"; break;
        }
        SoundManager.PlayFX("mystery_win");
    }

    internal void StopAnimateExtra()
    {
        if (markAnimation != null)
        {
            Destroy(markAnimation.gameObject);
        }
        spriteName = markInfo.spriteName;
    }

    IEnumerator CreateAnimation(bool loop = true, int fps = 15)
    {
        // An existing overlay is restarted with the new settings instead of being rebuilt.
        if (markAnimation != null)
        {
            markAnimation.loop = loop;
            markAnimation.framesPerSecond = fps;
            markAnimation.ResetToBeginning();
            yield break;
        }
        var go = new GameObject("Animation");
        // Parented to the reel rather than to this sprite, and placed at the sprite's current
        // position plus dy, with z of -1.
        go.transform.parent = transform.parent;
        go.transform.localScale = Vector3.one;

        go.transform.localPosition = transform.localPosition + new Vector3(0, m_markInfo.animationInfo.dy, -1);

        var animationSprite = go.AddComponent<UISprite>();
        animationSprite.atlas = m_markInfo.animationInfo.atlas;

        markAnimation = go.AddComponent<UISpriteAnimation>();

        markAnimation.namePrefix = m_markInfo.animationInfo.prefix;
        markAnimation.loop = loop;
        markAnimation.framesPerSecond = fps;
        markAnimation.ResetToBeginning();
        // After 0.1 s the base sprite switches to the animation's own sprite name.
        yield return new WaitForSeconds(0.1f);
        spriteName = m_markInfo.animationInfo.sprite;

    }

    void OnBarabanStop(UIBaraban baraban)
    {
        // Every reel's stop reaches every sprite, so only sprites under the stopped reel react.
        if (GetComponentInParent<UIBaraban>().Equals(baraban))
        {
            SetRotation();
            isRotate = false;
            atlas = markInfo.spriteAtlas;
        }
    }

    void OnStartSpin()
    {
        isAnimate = false;
        color = Color.white;
        spriteName = m_markInfo.spriteName;
        Destroy(GetComponent<TweenMark>());
        Destroy(GetComponent<TweenColor>());
        Destroy(GetComponent<TweenMarkShine>());
        // Removes the win-effect tweens and any child UIPanel before the reel moves.
        Destroy(GetComponentInChildren<UIPanel>());
        MakePixelPerfect();
        // Uses the blur atlas only when it holds the same sprite name, as UIBaraban.GetNextSprite
        // does.
        if (markInfo.blurspriteAtlas.GetListOfSprites().Contains(markInfo.spriteName))
        {
            atlas = markInfo.blurspriteAtlas;
        }
        else
        {
            atlas = markInfo.spriteAtlas;
        }

        isRotate = true;
    }

    /// <summary>
    /// Shared by the spin handler and the markInfo setter; after the overlay's GameObject is
    /// destroyed, Unity's == reports markAnimation as null, so Animate can build a new one.
    /// </summary>
    void ResetAnimation()
    {
        spriteName = markInfo.spriteName;
        if (markAnimation != null)
        {
            Destroy(markAnimation.gameObject);
        }
    }

    void OnDestroy()
    {
        UISlotController.OnSpinEvent -= ResetAnimation;
        UISlotController.OnSpinEvent -= OnStartSpin;
        UIBaraban.OnBarabanStop -= OnBarabanStop;
    }
}
