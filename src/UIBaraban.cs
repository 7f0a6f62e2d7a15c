/*
 * Drives one slot reel, a column of recycled sprites moved by a TweenValue whose reported value
 * RotationEvent turns into per-frame offsets. InitMarkList splits the supplied marks into the
 * result shown at rest and a list cycled through while spinning. Spin starts a long linear tween,
 * Update counts time_rotation down, and InitStopRotation then replaces marksList with a short
 * queue ending in the result marks. GetNextSprite gives a mark to each sprite as it wraps, and at
 * sprite_count + 1 remaining marks it replaces the tween with a final run that overshoots.
 * OnTweenFinish then plays a back tween, and OnEndTweenBackRotation raises the static
 * OnBarabanStop event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UIBaraban : MonoBehaviour
{
    /// <summary>
    /// The event is static, so every listener hears each reel's stop and has to compare the reel
    /// passed in.
    /// </summary>
    public delegate void EventBaraban(UIBaraban baraban);
    public static event EventBaraban OnBarabanStop;

    internal enum ERotationMode
    {
        start_rotation,
        rotation,
        stop_rotation
    }

    public int id;
    public Vector2 visible_size = Vector2.one;
    public ERotateDirection rotateDirection;
    public int sprite_count = 3;

    /// <summary>
    /// Marks given to wrapping sprites: a list cycled through by currentMarkInList while spinning,
    /// and after InitStopRotation a queue consumed from the front.
    /// </summary>
    private List<MarkInfo> marksList = new List<MarkInfo>();
    /// <summary>
    /// The sprite_count marks the reel shows when it stops, in the order taken from the end of the
    /// list passed to InitMarkList.
    /// </summary>
    private List<MarkInfo> marksResult = new List<MarkInfo>();
    /// <summary>
    /// Result of the previous spin, seeded in Generate with the initial marks; Spin compares its
    /// last entry with the first cycling mark.
    /// </summary>
    private List<MarkInfo> lastMarksResult = new List<MarkInfo>();
    /// <summary>
    /// For a Down reel the sprites run top to bottom: Generate inserts each at the front, and
    /// RotationEvent moves each recycled sprite back to the front.
    /// </summary>
    private List<UIBarabanSprite> spriteList = new List<UIBarabanSprite>();

    private int currentMarkInList;
    /// <summary>
    /// Seconds of full-speed spinning left; Update counts it down, and Stop and ProlongRotation
    /// rewrite it.
    /// </summary>
    private float time_rotation;

    internal Rect visible_rect = new Rect();
    internal Vector3 start_position = Vector3.zero;
    internal Vector3 finish_position = Vector3.zero;
    internal Vector3 last_delta_position = Vector3.zero;
    internal ERotationMode rotationMode = ERotationMode.rotation;
	
	/// <summary>
	/// Distance in local units that the final run overshoots the stop point; the tween started in
	/// OnTweenFinish takes it back.
	/// </summary>
	private float backRotationDelta = 40.0f;
	/// <summary>
	/// Scroll speed in local units per second; the tweens divide distances by it to get their
	/// durations.
	/// </summary>
	private float speed_rotation = 2200.0f;

    /// <summary>
    /// Last value the running tween reported; RotationEvent moves sprites by the difference, so
    /// each new tween resets it and starts from 0.
    /// </summary>
    private float last_pos;

    private bool isPaused;
	
	/// <summary>
	/// Cleared by ProlongRotation and InitStopRotation, so Stop is ignored until the next Spin.
	/// </summary>
	private bool canStop = true;

    internal List<MarkInfo> GetMarksResult()
    {
        return marksResult;
    }

    internal List<UIBarabanSprite> GetSpritesResult()
    {
        // Takes the three sprites around the middle: sprite_count 3 gives (2 / 2) - 1 = 0, and 5
        // gives 1, i.e. indices 1 to 3. A sprite_count below 3 makes the offset negative.
        int offset = (sprite_count - 1)/2 - 1;
        return spriteList.GetRange(offset, 3);
    }

    public void Generate(List<MarkInfo> initSprites, BarabanInfo bi)
    {
        if (rotateDirection == ERotateDirection.None)
            throw new Exception("Incorrect Rotate Direction");

        // GenerateSprite places sprites from the positions CalcProperties computes, so
        // CalcProperties has to run first.
        UIBarabanTools.CalcProperties(this);

        for (int i = 0; i < initSprites.Count; i++)
        {
            // Inserting at index 0 leaves the last initial mark, the highest sprite on a Down
            // reel, first in spriteList.
            spriteList.Insert(0, UIBarabanTools.GenerateSprite(this, bi, initSprites[i], i));
            lastMarksResult.Add(initSprites[i]);
        }
    }

    private bool GetNextSprite(UIBarabanSprite sprite)
    {
        if (marksList.Count > 0)
        {
            // In the queue built by InitStopRotation, exactly sprite_count + 1 marks means this
            // sprite takes the last lead-in mark and only the result remains. The tween restarts
            // to cover just the rest of the way: dist reduces to sprite.y - finish.y +
            // backRotationDelta. For height 430 with 3 rows, start is 286.67 and finish is
            // -286.67, so a sprite just wrapped to 286.67 gives 613.33 units, about 0.28 s at
            // 2200.
            if (marksList.Count == (sprite_count + 1))
            {
				float dist = start_position.y - finish_position.y - (start_position.y - sprite.transform.localPosition.y) + backRotationDelta;
				TweenValue tweenValue = TweenValue.Begin(gameObject, dist / speed_rotation, dist);
                tweenValue.method = UITweener.Method.Linear;
                tweenValue.eventReceiver = gameObject;
                tweenValue.callWhenFinished = "OnTweenFinish";
                tweenValue.from = 0.0f;
                last_pos = 0.0f;
            }

            MarkInfo info = null;

            // While stopping, marks are taken from the front with the sharp atlas. While spinning,
            // the cursor wraps around the list, and the blur atlas is used whenever it holds the
            // same sprite name.
            if (rotationMode == ERotationMode.stop_rotation)
            {
                info = marksList[0];
                marksList.RemoveAt(0);
                sprite.atlas = info.spriteAtlas;
            }
            else
            {
                info = marksList[currentMarkInList];
                currentMarkInList++;
                if (currentMarkInList >= marksList.Count)
                {
                    currentMarkInList = 0;
                }
                if (info.blurspriteAtlas.GetListOfSprites().Contains(info.spriteName))
                {
                    sprite.atlas = info.blurspriteAtlas;
                }
                else 
                {
                    sprite.atlas = info.spriteAtlas;
                }
            }
            sprite.markInfo = info;
            sprite.spriteName = info.spriteName;
            sprite.MakePixelPerfect();
            return true;
        }
        return false;
    }

    public void InitMarkList(List<MarkInfo> spriteList)
    {
        // Keeps the result being replaced for Spin's comparison; on the first call the marks
        // stored by Generate stay.
        if(marksResult.Count > 0)
        {
            lastMarksResult = new List<MarkInfo>(marksResult);
        }

        marksResult.Clear();
        // Moves the last sprite_count entries off the caller's list in their order: [a,b,c,d,e]
        // with 3 gives marksResult [c,d,e] and leaves [a,b]. That shortened caller's list itself
        // becomes marksList.
        for (int i = 0; i < sprite_count; i++)
        {
            marksResult.Insert(0, spriteList[spriteList.Count - 1]);
            spriteList.RemoveAt(spriteList.Count - 1);
        }

        marksList = spriteList;
    }

    public void Spin(float time_rotation, float delay)
    {
        canStop = true;
        this.time_rotation = time_rotation;
        rotationMode = ERotationMode.start_rotation;

        // Skips the first cycling mark when it and the previous result's last mark are both empty
        // or both non-empty; that case needs at least two cycling marks.
        currentMarkInList = 0;
        
        //дополнительное расположение всмогательных картинок для всех случаев
        if (lastMarksResult[lastMarksResult.Count - 1].markType == EExtraMarkType.empty && marksList[currentMarkInList].markType == EExtraMarkType.empty)
            currentMarkInList = 1;
        if (lastMarksResult[lastMarksResult.Count - 1].markType != EExtraMarkType.empty && marksList[currentMarkInList].markType != EExtraMarkType.empty)
            currentMarkInList = 1;

        last_pos = 0.0f;
        // Running from 0 to 20 × speed_rotation over 20 s keeps the speed at speed_rotation units
        // per second. The delay holds the reel still before it starts, and RotationEvent receives
        // each value.
        TweenValue tweenValue = TweenValue.Begin(gameObject, 20.0f, 20.0f * speed_rotation);
        tweenValue.from = 0.0f;
        tweenValue.delay = delay;
        tweenValue.ActionValue = RotationEvent;
    }

    /// <summary>
    /// Pausing disables the reel's TweenValue so the reel freezes, and resuming enables it again; a
    /// reel at rest has no tween, because OnEndTweenBackRotation destroys it.
    /// </summary>
    private void OnApplicationPause(bool pauseStatus)
    {
        isPaused = pauseStatus;

        if (gameObject.GetComponent<TweenValue>())
        {
            if (isPaused)
            {
                gameObject.GetComponent<TweenValue>().enabled = false;
            }
            else
            {
                gameObject.GetComponent<TweenValue>().enabled = true;
            }
        }
    }

    /// <summary>
    /// Same handling as OnApplicationPause, driven by window focus.
    /// </summary>
    private void OnApplicationFocus(bool hasFocus)
    {
        isPaused = !hasFocus;

        if (gameObject.GetComponent<TweenValue>())
        {
            if (isPaused)
            {
                gameObject.GetComponent<TweenValue>().enabled = false;
            }
            else
            {
                gameObject.GetComponent<TweenValue>().enabled = true;
            }
        }
    }

    private void RotationEvent(object pos)
    {
        // The spin tween's value grows, so delta is negative and moves sprites down; the back
        // tween toward -backRotationDelta makes delta positive and lifts them.
        Vector3 delta = new Vector3(0.0f, last_pos - (float)pos, 0.0f);
        last_pos = (float)pos;

        Vector3 first_pos = Vector3.zero;
        // Only spriteList[0] moves by delta; each other sprite is snapped i cells (visible_size.y
        // / sprite_count) below it, which keeps the spacing exact while sprites are recycled.
        for (int i = 0; i < spriteList.Count; i++)
        {
            UIBarabanSprite sprite = spriteList[i];

            if (i == 0)
            {
                sprite.transform.localPosition += delta;
                first_pos = sprite.transform.localPosition;
            }
            else
            {
                    sprite.transform.localPosition = first_pos + new Vector3(0.0f, -(visible_size.y / sprite_count) * i, 0.0f);
            }

            // A sprite past finish_position has been wrapped to the top by CheckSpritePosition. It
            // gets the next mark and becomes index 0, the anchor for the next frame.
            if (UIBarabanTools.CheckSpritePosition(sprite, this))
            {
                i++;
                if (GetNextSprite(sprite))
                {
                    spriteList.Remove(sprite);
                    spriteList.Insert(0, sprite);
                }
            }
        }
    }
    /// <summary>
    /// Extends the remaining spin time and blocks Stop for the rest of this spin; returns true
    /// unconditionally.
    /// </summary>
    internal bool ProlongRotation(float time)
    {
		canStop = false;
        time_rotation += time;
        return true;
    }
    /// <summary>
    /// Shortens the spin, because Update ends start_rotation once time_delay seconds have counted
    /// down.
    /// </summary>
    public void Stop(float time_delay)
    {
        speed_rotation = 2200.0f;
        // Ignored once stopping has begun or after ProlongRotation.
        if (rotationMode == ERotationMode.stop_rotation || !canStop)
            return;
			
        time_rotation = time_delay;
    }

    /// <summary>
    /// Builds the stop queue: one or two lead-in marks from the cycling list, then every result
    /// mark. Two are taken when the next cycling mark and marksResult[0] are both empty or both
    /// non-empty, so that mark is not the one entering right before marksResult[0].
    /// </summary>
    private void InitStopRotation(float stop_time)
    {
        canStop = false;
        rotationMode = ERotationMode.stop_rotation;
        List<MarkInfo> newList = new List<MarkInfo>();
        int size = 0;
        //дополнительное расположение всмогательных картинок для всех случаев
        if (marksResult[0].markType == EExtraMarkType.empty && marksList[currentMarkInList].markType == EExtraMarkType.empty)
        {
            size = 2;
        }
        else if (marksResult[0].markType != EExtraMarkType.empty && marksList[currentMarkInList].markType != EExtraMarkType.empty)
        {
            size = 2;
        }
        else { size = 1; }
        
        for (int i = 0; i < size; i++)
        {
            newList.Add(marksList[currentMarkInList]);
            currentMarkInList++;
            if (currentMarkInList >= marksList.Count)
            {
                currentMarkInList = 0;
            }
        }

        marksResult.ForEach((MarkInfo mark) => 
        {
            newList.Add(mark);
        });

        marksList = newList;
    }

    private void Update()
    {
        if (rotationMode == ERotationMode.start_rotation)
        {
            // A frame longer than 0.2 s counts as no time, so a hitch does not shorten the spin.
            // At zero the reel switches to stop mode.
            time_rotation -= Time.deltaTime > 0.2f ? 0.0f : Time.deltaTime;
            if (time_rotation <= 0.0f)
            {
                rotationMode = ERotationMode.stop_rotation;
                InitStopRotation(0.5f);
            }
        }
    }

    private void OnTweenFinish(UITweener sender)
    {
        // Only the controller's last reel stops the long sound effect, while every reel plays its
        // own stop sound.
        if (id == UISlotController.instance.barabans.Length - 1)
        {
            SoundManager.StopLongFX();
        }

        SoundManager.PlayFX("baraban", true);

        // Back tween from 0 to -backRotationDelta over 0.5 s; through RotationEvent it lifts the
        // sprites by the overshoot.
        TweenValue tweenValue = TweenValue.Begin(gameObject , 0.5f ,-backRotationDelta);
        tweenValue.method = UITweener.Method.Baraban;
        last_pos = 0.0f;
        tweenValue.from = 0.0f;
        tweenValue.eventReceiver = gameObject;
        tweenValue.callWhenFinished = "OnEndTweenBackRotation";
        tweenValue.ActionValue = RotationEvent;
    }

    private void OnEndTweenBackRotation(UITweener sender)
    {
        // Removing the tween leaves none for the pause handlers while the reel rests.
        Destroy(sender);
        if (OnBarabanStop != null)
            OnBarabanStop(this);
    }

    internal void AnimateSprite(int id)
    {
        // Indices at or beyond the sprite count are ignored.
        if (spriteList.Count > id)
        {
            spriteList[id].Animate();
        }
    }

    internal UIBarabanSprite GetSpriteById(int id)
    {
        if (spriteList.Count > id)
        {
            return spriteList[id];
        }
        return null;
    }

    internal int GetIdBySprite(UIBarabanSprite sprite)
    {
        if (spriteList.Contains(sprite))
        {
            return spriteList.IndexOf(sprite);
        }
        return -1;
    }

    /// <summary>
    /// Centre of row id counted down from the top, start_position minus (id + 1) cells: with height
    /// 430 and 3 rows, id 0 is 143.33 and id 2 is -143.33. Only a Down reel gets a position; other
    /// directions return Vector3.zero.
    /// </summary>
    internal Vector3 GetSpritePosition(int id)
    {
        switch (rotateDirection)
        {
            case ERotateDirection.Down: return transform.TransformPoint(start_position - new Vector3(0.0f, visible_size.y / sprite_count * (id + 1), 0.0f));
        }
        return Vector3.zero;
    }

    /// <summary>
    /// Same as GetSpritePosition, but left in the reel's local space.
    /// </summary>
    internal Vector3 GetSpriteLocalPosition(int id)
    {
        switch (rotateDirection)
        {
            case ERotateDirection.Down: return start_position - new Vector3(0.0f, visible_size.y / sprite_count * (id + 1), 0.0f);
        }
        return Vector3.zero;
    }


    private void OnDrawGizmos()
    {
        // Draws visible_size as a wire box in the reel's local space in the editor.
        Gizmos.matrix = transform.localToWorldMatrix;
        Gizmos.color = Color.green;
        Gizmos.DrawWireCube(Vector3.zero, visible_size);
    }
}
