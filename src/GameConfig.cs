/// <summary>
/// Score values. The medal thresholds are the Level's own star defaults.
/// </summary>
public class GameConfig {
	
	public const int SCORE_THROUGH_HOOP = 10000;
	public const int SCORE_REMAINING_SHOT = 5000;
	public const int SCORE_BONUS_OBJECT = 5000;
	
	public const int SCORE_BRONZE = 15000;
	public const int SCORE_SILVER = 30000;
	public const int SCORE_GOLD = 45000;
	
}
