using System.Collections.Generic;

/// <summary>
/// The marks each reel stops on, bottom first, and the lines they win.
/// </summary>
public class SpinResult
{
    public class WonLineInfo
    {
        public int line_id;
    }

    public List<List<MarkInfo>> marks;
    List<WonLineInfo> m_won_lines;

    public SpinResult(List<List<MarkInfo>> marks, List<WonLineInfo> won_lines)
    {
        this.marks = marks;
        m_won_lines = won_lines;
    }

    public List<WonLineInfo> GetWonLines()
    {
        return m_won_lines;
    }
}
