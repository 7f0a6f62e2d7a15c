using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The slot's reels, pay lines and player, and the outcome of a spin. The constructor builds the
/// plainest working slot in public fields that a scene may replace. The art is missing, so the
/// atlases hold blank placeholder sprites.
/// </summary>
public class SlotModel
{
    public List<BarabanInfo> barabans = new List<BarabanInfo>();
    public Dictionary<int, LineInfo> lines_info = new Dictionary<int, LineInfo>();
    public Player player = new Player();
    SpinResult m_spin_result;

    public SlotModel()
    {
        UIAtlas atlas = CreateAtlas("MarkAtlas", "mark_empty", "mark_cherry", "mark_bell", "mark_seven", "mark_wild", "mark_jackpot",
            "mark_seven_win", "mark_wild_x5", "mark_wild_x10", "sub_jackpot", "sub_x2");
        UIAtlas blur = CreateAtlas("BlurAtlas", "mark_cherry", "mark_bell", "mark_seven", "mark_wild", "mark_jackpot");
        UIAtlas frames = CreateAtlas("SevenAnimation", "seven_0", "seven_1", "seven_2", "seven_3");

        MarkInfo empty = CreateMark("mark_empty", EExtraMarkType.empty, atlas, blur);
        MarkInfo seven = CreateMark("mark_seven", EExtraMarkType.none, atlas, blur);
        seven.animationInfo = new MarkInfo.AnimationInfo { atlas = frames, prefix = "seven_", sprite = "mark_seven_win" };
        MarkInfo bellJackpot = CreateMark("mark_bell", EExtraMarkType.none, atlas, blur);
        bellJackpot.subMarkInfo = CreateMark("sub_jackpot", EExtraMarkType.jackpot, atlas, blur);
        MarkInfo cherryX2 = CreateMark("mark_cherry", EExtraMarkType.none, atlas, blur);
        cherryX2.subMarkInfo = CreateMark("sub_x2", EExtraMarkType.none, atlas, blur);
        MarkInfo[] marks =
        {
            CreateMark("mark_cherry", EExtraMarkType.none, atlas, blur),
            CreateMark("mark_bell", EExtraMarkType.none, atlas, blur),
            seven,
            CreateMark("mark_wild", EExtraMarkType.wild, atlas, blur),
            CreateMark("mark_jackpot", EExtraMarkType.jackpot, atlas, blur),
            bellJackpot,
            cherryX2
        };

        for (int id = 0; id < 3; id++)
        {
            BarabanInfo bi = new BarabanInfo { id = id, pos = new Vector3(-160.0f + 160.0f * id, 0.0f), rotate_direction = ERotateDirection.Down, marks_on_screen = 3 };
            // Each reel starts its strip further on.
            for (int i = 0; i < marks.Length; i++)
            {
                bi.marks.Add(empty);
                bi.marks.Add(marks[(i + 2 * id) % marks.Length]);
            }
            barabans.Add(bi);
        }

        int[][] rows = { new[] { 1, 1, 1 }, new[] { 0, 0, 0 }, new[] { 2, 2, 2 }, new[] { 0, 1, 2 }, new[] { 2, 1, 0 } };
        for (int i = 0; i < rows.Length; i++)
        {
            lines_info[i + 1] = new LineInfo { id = i + 1, rows = rows[i] };
        }
    }

    static UIAtlas CreateAtlas(string name, params string[] sprites)
    {
        UIAtlas atlas = new GameObject(name).AddComponent<UIAtlas>();
        foreach (string sprite in sprites)
        {
            atlas.spriteList.Add(new UISpriteData { name = sprite, width = 128, height = 128 });
        }
        return atlas;
    }

    static MarkInfo CreateMark(string spriteName, EExtraMarkType markType, UIAtlas atlas, UIAtlas blur)
    {
        return new MarkInfo { spriteName = spriteName, markType = markType, spriteAtlas = atlas, blurspriteAtlas = blur };
    }

    /// <summary>
    /// Stops each strip at random and finds the won lines among those in play.
    /// </summary>
    public void Spin()
    {
        List<List<MarkInfo>> marks = new List<List<MarkInfo>>();
        foreach (BarabanInfo bi in barabans)
        {
            int stop = Random.Range(0, bi.marks.Count);
            List<MarkInfo> result = new List<MarkInfo>();
            for (int i = 0; i < bi.marks_on_screen; i++)
            {
                result.Add(bi.marks[(stop + i) % bi.marks.Count]);
            }
            marks.Add(result);
        }

        List<SpinResult.WonLineInfo> won_lines = new List<SpinResult.WonLineInfo>();
        for (int id = 1; id <= player.lines_count; id++)
        {
            if (IsWon(lines_info[id], marks))
            {
                won_lines.Add(new SpinResult.WonLineInfo { line_id = id });
            }
        }
        m_spin_result = new SpinResult(marks, won_lines);
    }

    /// <summary>
    /// Every reel shows one mark on the line; a wild stands for any mark and an empty one never wins.
    /// Row r from the top shows the result's mark marks_on_screen - 1 - r.
    /// </summary>
    static bool IsWon(LineInfo line, List<List<MarkInfo>> marks)
    {
        string spriteName = null;
        for (int i = 0; i < marks.Count; i++)
        {
            MarkInfo mark = marks[i][marks[i].Count - 1 - line.rows[i]];
            if (mark.markType == EExtraMarkType.empty)
                return false;
            if (mark.markType == EExtraMarkType.wild)
                continue;
            if (spriteName == null)
                spriteName = mark.spriteName;
            else if (spriteName != mark.spriteName)
                return false;
        }
        return true;
    }

    public SpinResult GetSpinResult()
    {
        return m_spin_result;
    }
}
