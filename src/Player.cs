/// <summary>
/// The player's stake. Its events are static, so the interface hears every change.
/// </summary>
public class Player
{
    public delegate void LinesCountUpdated(int lines_count);
    public delegate void PlayerBetChanged(float old_bet, float new_bet);
    public static event LinesCountUpdated onLinesCountUpdated;
    public static event PlayerBetChanged onPlayerBetChanged;

    int m_lines_count = 5;
    float m_bet = 1.0f;

    public int lines_count
    {
        get
        {
            return m_lines_count;
        }
        set
        {
            m_lines_count = value;
            // Raised even when the count does not change; UISlotController hands it to
            // UILinesManager.ShowCurrentLines.
            if (onLinesCountUpdated != null)
                onLinesCountUpdated(value);
        }
    }

    public float bet
    {
        get
        {
            return m_bet;
        }
        set
        {
            // The old bet is kept so listeners get both values: a change from 1 to 2 sends (1, 2).
            float old_bet = m_bet;
            m_bet = value;
            if (onPlayerBetChanged != null)
                onPlayerBetChanged(old_bet, value);
        }
    }
}
