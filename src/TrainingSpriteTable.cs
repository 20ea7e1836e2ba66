using UnityEngine;

/// <summary>
/// Slot numbers of the Training screen's counters and sprites used by the plain (tap count)
/// training. The values are indices into Training's m_Number and m_Sprite, in the order of
/// Training.eNumber and Training.eSprite.
/// </summary>
public static class TrainingSpriteTable
{
	public enum eNumber
	{
		COUNT_NOW = 1,				// PLAY_TRAINING_COUNT_NOW
		COUNT_TOTAL = 2,			// PLAY_TRAINING_COUNT_TOTAL_NOW
		COUNT_LEVEL_UP = 3,			// PLAY_TRAINING_COUNT_TOTAL_MAX
		GAME_REST_SECOND_2 = 4,		// PLAY_TRAINING_TIME_SEC
		GAME_REST_SECOND_1 = 5,		// PLAY_TRAINING_TIME_MIN
		ADDCOUNT_NUM = 6,			// PLAY_TRAINING_BONUS
	}

	public enum eSprite
	{
		GAME_REST_TIME = 70,		// PLAY_TRAINING_TIME_COLON
		NUMBER_1 = 71,				// PLAY_TRAINING_TIME_SEC_01
		NUMBER_2 = 72,				// PLAY_TRAINING_TIME_SEC_10
		ADDCOUNT_POINT = 73,		// PLAY_TRAINING_LOGO_BONUS
	}

	// Number patterns: 0 the normal digits, 1 the warning digits of the last seconds.
	public enum ePatternType
	{
		SECOND = 0,
		ERROR,
	}

	// Sprite animations: 0 plays once, 1 loops the warning pulse.
	public enum eAnimeID
	{
		PLAY = 0,
		ERROR_LOOP,
	}
}
