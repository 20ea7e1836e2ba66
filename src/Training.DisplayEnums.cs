/*
 * Declares the private enums that give named indices to Training's sprite, text, background,
 * swipe, window and tutorial slots, its sort modes, timing results and process states. Most of
 * these enums end with MAX, which equals the number of entries before it, and many also have NULL
 * = -1 as a value outside that range. eSprite and eText add second names for existing values after
 * MAX. eSpriteTable, eNumberTable and eMenuSprite copy eSprite or eNumber values through int
 * casts, so renumbering either of those enums shifts every alias built on it.
 */
using UnityEngine;

public partial class Training : MonoBehaviour
{
    /// <summary>
    /// EVENT is 0 and TWO_PLATOONS is 1, so MAX is 2; NULL = -1 lies outside 0..MAX-1 and cannot
    /// collide with a real entry.
    /// </summary>
    private enum eSortLimited
    {
        EVENT,
        TWO_PLATOONS,
        MAX,
        NULL = -1
    }

    /// <summary>
    /// Five sort keys numbered 0 to 4, so MAX is 5 and can size an array with one element per key;
    /// NULL = -1 sits outside that range.
    /// </summary>
    private enum eSortType
    {
        POWER,
        AIUEO,
        STRIKE,
        CHOKE,
        FLIP,
        MAX,
        NULL = -1
    }

    private enum eSprite
    {
        /// <summary>
        /// BLACK is 0 and the entries after it count up by one with no gaps until the explicit
        /// value below, so the three COUNT logos are 2, 3 and 4 and SELECT_SKILL_LAST_ID is 25.
        /// </summary>
        BLACK,
        COMMON_TRAINING_TITLE,
        COMMON_TRAINING_LOGO_COUNT_3,
        COMMON_TRAINING_LOGO_COUNT_2,
        COMMON_TRAINING_LOGO_COUNT_1,
        COMMON_TRAINING_LOGO_START_00,
        COMMON_TRAINING_LOGO_START_01,
        COMMON_TRAINING_LOGO_START_FLASH,
        COMMON_TRAINING_LOGO_FINISH_00,
        COMMON_TRAINING_LOGO_FINISH_01,
        COMMON_TRAINING_LOGO_FINISH_02,
        COMMON_TRAINING_LOGO_FINISH_03,
        COMMON_TRAINING_LOGO_FINISH_04,
        COMMON_TRAINING_LOGO_FINISH_05,
        COMMON_TRAINING_LOGO_FINISH_FLASH_00,
        COMMON_TRAINING_LOGO_FINISH_FLASH_01,
        SELECT_SKILL_TITLE,
        SELECT_SKILL_WINDOW_CHARACTER,
        SELECT_SKILL_NAME_PLATE,
        SELECT_SKILL_PHOTO_CHARACTER,
        SELECT_SKILL_TEXT_EXPLAIN,
        SELECT_SKILL_WINDOW_LIST_01,
        SELECT_SKILL_WINDOW_LIST_02,
        SELECT_SKILL_WINDOW_LIST_03,
        SELECT_SKILL_BAR_BASE,
        SELECT_SKILL_LAST_ID,
        /// <summary>
        /// The explicit 25 is the value SELECT_SKILL_LAST_ID already holds, so both names denote
        /// slot 25 and numbering resumes at 26 with SELECT_TRAINER_WINDOW_02; moving or removing
        /// this assignment shifts every later slot.
        /// </summary>
        SELECT_TRAINER_WINDOW_01 = 25,
        SELECT_TRAINER_WINDOW_02,
        SELECT_TRAINER_WINDOW_03,
        SELECT_TRAINER_PLATE_TITLE,
        SELECT_TRAINER_PLATE_TEXT,
        SELECT_TRAINER_CHARACTER_00,
        SELECT_TRAINER_CHARACTER_01,
        SELECT_TRAINER_CHARACTER_02,
        SELECT_TRAINER_NAME_PLATE_00,
        SELECT_TRAINER_NAME_PLATE_01,
        SELECT_TRAINER_NAME_PLATE_02,
        SELECT_TRAINER_NO_SELECT_00,
        SELECT_TRAINER_NO_SELECT_01,
        SELECT_TRAINER_NO_SELECT_02,
        SELECT_TRAINER_SELECT_CHARACTER_00,
        SELECT_TRAINER_SELECT_CHARACTER_01,
        SELECT_TRAINER_SELECT_CHARACTER_02,
        SELECT_TRAINER_SELECT_NAME_PLATE_00,
        SELECT_TRAINER_SELECT_NAME_PLATE_01,
        SELECT_TRAINER_SELECT_NAME_PLATE_02,
        SORT_SKILL_WINDOW,
        SELECT_TRAINING_WINDOW_01,
        SELECT_TRAINING_WINDOW_02,
        SELECT_TRAINING_WINDOW_03,
        SELECT_TRAINING_TITLE,
        SELECT_TRAINING_MESSAGE_01,
        SELECT_TRAINING_MESSAGE_02,
        CONFIRM_TRAINING_WINDOW_01,
        CONFIRM_TRAINING_WINDOW_02,
        CONFIRM_TRAINING_WINDOW_03,
        CONFIRM_TRAINING_TITLE,
        CONFIRM_TRAINING_BALLOON,
        CONFIRM_TRAINING_CHARACTER,
        CONFIRM_LERN_NEW_SKILL_WINDOW_01,
        CONFIRM_LERN_NEW_SKILL_WINDOW_02,
        CONFIRM_LERN_NEW_SKILL_WINDOW_03,
        CONFIRM_LERN_NEW_SKILL_BALLOON,
        CONFIRM_LERN_NEW_SKILL_CHARACTER,
        CONFIRM_LERN_NEW_SKILL_LOGO,
        PLAY_TRAINING_FRAME_SKILL,
        PLAY_TRAINING_FRAME_COUNT_NOW,
        PLAY_TRAINING_FRAME_COUNT_TOTAL,
        PLAY_TRAINING_FRAME_TIME,
        PLAY_TRAINING_TEXT_COUNT_NOW_INPUT,
        PLAY_TRAINING_COUNT_TOTAL_VINCULUM,
        PLAY_TRAINING_TIME_COLON,
        PLAY_TRAINING_TIME_SEC_01,
        PLAY_TRAINING_TIME_SEC_10,
        PLAY_TRAINING_LOGO_BONUS,
        TIMING_TRAINING_FRAME_SKILL,
        TIMING_TRAINING_FRAME_POINT_NOW,
        TIMING_TRAINING_FRAME_POINT_TOTAL,
        TIMING_TRAINING_POINT_TOTAL_VINCULUM,
        TIMING_TRAINING_TAP_BUTTON_BACK,
        TIMING_TRAINING_TAP_BUTTON,
        TIMING_TRAINING_TAP_NUMBER,
        TIMING_TRAINING_TAP_BUTTON_RING,
        TIMING_TRAINING_TAP_ORDER_ICON,
        TIMING_TRAINING_TAP_ORDER_ICON_FLASH,
        TIMING_TRAINING_RESULT_MISS,
        TIMING_TRAINING_RESULT_GOOD,
        TIMING_TRAINING_RESULT_PERFECT,
        TIMING_TRAINING_LOGO_BONUS,
        SPECIAL_TRAINING_FRAME_SKILL,
        SPECIAL_TRAINING_LOGO_00,
        SPECIAL_TRAINING_LOGO_01,
        SPECIAL_TRAINING_LOGO_02,
        SPECIAL_TRAINING_LOGO_03,
        SPECIAL_TRAINING_LOGO_FLASH,
        FINISH_TRAINING_WINDOW_01,
        FINISH_TRAINING_WINDOW_02,
        FINISH_TRAINING_WINDOW_03,
        FINISH_TRAINING_FRAME,
        FINISH_TRAINING_BALLOON,
        FINISH_TRAINING_CHARACTER,
        FINISH_TRAINING_COUNT_TOTAL_VINCULUM,
        FINISH_TRAINING_LOGO,
        LEVEL_UP_SKILL_START_LOGO,
        LEVEL_UP_SKILL_START_LOGO_FLASH,
        LEVEL_UP_SKILL_WINDOW_01,
        LEVEL_UP_SKILL_WINDOW_02,
        LEVEL_UP_SKILL_WINDOW_03,
        LEVEL_UP_SKILL_BALLOON,
        LEVEL_UP_SKILL_CHARACTER,
        LEVEL_UP_SKILL_LOGO_NO_UP,
        LEVEL_UP_SKILL_LOGO,
        /// <summary>
        /// Counting on from 25 without gaps, LEVEL_UP_SKILL_LOGO is 110 and MAX is 111.
        /// </summary>
        MAX,

        // The other pieces name the same slots by what they show.
        TRAINER_ICON_W1 = SELECT_SKILL_TITLE,
        /// <summary>
        /// Each alias has an explicit value, so placing them after MAX leaves MAX unchanged, while
        /// a new member here without a value would take the previous alias's value plus one.
        /// Because several names share a value, Enum.ToString on such a value may return any of
        /// them.
        /// </summary>
        SELECT_TRAINER_NAME_TEXTURE = SELECT_SKILL_NAME_PLATE,
        SELECT_SKILL_ICON = SELECT_SKILL_PHOTO_CHARACTER,
        SELECT_TRAINER = SELECT_TRAINER_WINDOW_01,
        SELECT_TRAINER_SELECT = SELECT_TRAINER_WINDOW_01,
        /// <summary>
        /// TRAINER_SELECT_ICON_1 is 30 and TRAINER_SELECT_ICON_3 is 32, so the three trainer
        /// character slots run 30, 31, 32 with no alias for the middle one.
        /// </summary>
        TRAINER_SELECT_ICON_1 = SELECT_TRAINER_CHARACTER_00,
        TRAINER_SELECT_ICON_3 = SELECT_TRAINER_CHARACTER_02,
        SORT_SKILL = SORT_SKILL_WINDOW,
        TRAINING_SELECT = SELECT_TRAINING_WINDOW_01,
        TRAINING_CONFIRM = CONFIRM_TRAINING_WINDOW_01,
        TRAINING_NEW_SKILL_CONFIRM = CONFIRM_LERN_NEW_SKILL_WINDOW_01,
        RESULT_TEXT_ROPE = FINISH_TRAINING_WINDOW_01,
        TELOP_FINISH = FINISH_TRAINING_LOGO,
        RESULT_UP_POSITION = LEVEL_UP_SKILL_START_LOGO,
        RESULT_SKILL_LEVEL_UP_TEXT = LEVEL_UP_SKILL_WINDOW_01,
        TELOP_NOT_LEVEL_UP = LEVEL_UP_SKILL_LOGO_NO_UP,
    }

    /// <summary>
    /// Sprite slots of the timing and special trainings (same indices as eSprite).
    /// </summary>
    private enum eSpriteTable
    {
        /// <summary>
        /// The int casts are needed because an enum member cannot take another enum's member as its
        /// value directly. These start values are 2, 5 and 7, so TRAINING_START_0 + 1 and + 2 land
        /// on the COUNT_2 and COUNT_1 logos.
        /// </summary>
        TRAINING_START_0 = (int)eSprite.COMMON_TRAINING_LOGO_COUNT_3,
        TRAINING_START_FIRST_0 = (int)eSprite.COMMON_TRAINING_LOGO_START_00,
        TRAINING_START_FIRST_2 = (int)eSprite.COMMON_TRAINING_LOGO_START_FLASH,
        TRAINING_TAP_TOTAL_POINT_BG = (int)eSprite.TIMING_TRAINING_FRAME_POINT_TOTAL,
        TRAINING_TAP_TOTAL_POINT_POINT = (int)eSprite.TIMING_TRAINING_POINT_TOTAL_VINCULUM,
        TRAINING_GAME_RING_IN = (int)eSprite.TIMING_TRAINING_TAP_BUTTON_RING,
        /// <summary>
        /// MISS is 84 and PERFECT is 86, with GOOD at 85 between them, so these slots follow the
        /// same order as eTimingResult's MISS, GOOD and PERFECT at offsets 0, 1 and 2.
        /// </summary>
        TRAINING_GAME_RING_MISS = (int)eSprite.TIMING_TRAINING_RESULT_MISS,
        TRAINING_GAME_RING_PERFECT = (int)eSprite.TIMING_TRAINING_RESULT_PERFECT,
        TRAINING_TAP_CLICK_POINT_BG = (int)eSprite.TIMING_TRAINING_LOGO_BONUS,
        /// <summary>
        /// TAP_COUNT_0 is 89 and TAP_COUNT_3 is 92, spanning the four SPECIAL_TRAINING_LOGO slots
        /// 00 to 03.
        /// </summary>
        TRAINING_TAP_COUNT_0 = (int)eSprite.SPECIAL_TRAINING_LOGO_00,
        TRAINING_TAP_COUNT_3 = (int)eSprite.SPECIAL_TRAINING_LOGO_03,
    }

    /// <summary>
    /// Counter slots of the timing training (same indices as eNumber).
    /// </summary>
    private enum eNumberTable
    {
        /// <summary>
        /// These values come from eNumber, not eSprite, so they follow any renumbering there.
        /// </summary>
        DISCIPLINE_TRAINING_COUNT_DOWN = (int)eNumber.TIMING_TRAINING_POINT_NOW,
        DISCIPLINE_TRAINING_COUNT_UP = (int)eNumber.TIMING_TRAINING_POINT_TOTAL_NOW,
        TRAINING_BONUS = (int)eNumber.TIMING_TRAINING_BONUS,
    }

    /// <summary>
    /// m_ProcessState values of the timing and special trainings. The timing training walks them
    /// in order with ++: 0 waits for the fade, 1..3 count down, 4 shows the start logo, 5 is the
    /// ring game; after the last tap it goes through the result count-ups to FINISH.
    /// </summary>
    private enum STATE
    {
        FADE_START = 0,
        START0,
        START1,
        START2,
        START_FIRST,
        TAP_GAME,
        /// <summary>
        /// The members after TAP_GAME take 6 through 13 and MAX is 14; inserting a member anywhere
        /// above changes every later state's value and which state a ++ from its predecessor
        /// reaches.
        /// </summary>
        TIMING_FAILED_FINISH,
        TAP_GAME_TOTAL_POINT,
        TAP_GAME_CNT_UP,
        TAP_CLICK,
        RESULT2FINISH,
        FINISH,
        SPECIAL_TAP,
        RESULT,
        MAX
    }

    /// <summary>
    /// Animation numbers of the window sprites: 0 opens a window, 1 closes it.
    /// </summary>
    private enum eSpriteAnime
    {
        /// <summary>
        /// Only the start member is 0; every _WITH_1 member is 1, so they are aliases of one value,
        /// and a value cast back to eSpriteAnime cannot tell which window it was named for.
        /// </summary>
        SELECT_TRAINER_ANIME_START = 0,
        SELECT_TRAINER_WITH_1 = 1,
        SORT_SKILL_WITH_1 = 1,
        TRAINING_SELECT_WITH_1 = 1,
        TRAINING_CONFIRM_WITH_1 = 1,
        TRAINING_NEW_SKILL_CONFIRM_WITH_1 = 1,
        RESULT_TEXT_WITH_1 = 1,
        RESULT_SKILL_LEVEL_UP_TEXT_WITH_1 = 1,
    }

    /// <summary>
    /// Touch areas of the menu windows (same indices as eSprite).
    /// </summary>
    private enum eMenuSprite
    {
        /// <summary>
        /// BROTHER_A equals SELECT_TRAINER_CHARACTER_00, which is 30, and SORT_SKILL_FRAME equals
        /// SORT_SKILL_WINDOW, which is 45.
        /// </summary>
        BROTHER_A = (int)eSprite.SELECT_TRAINER_CHARACTER_00,
        SORT_SKILL_FRAME = (int)eSprite.SORT_SKILL_WINDOW,
    }

    private enum eItemWindow
    {
        /// <summary>
        /// With one entry, SINGLE is 0 and MAX is 1.
        /// </summary>
        SINGLE = 0,
        MAX,
        NULL = -1
    }

    private enum eSpriteBG
    {
        BG,
        BG_02,
        BG_MIST_01,
        BG_MIST_02,
        /// <summary>
        /// The eleven machine entries take 4 through 14, so TRAINING_MACHINE_n sits at 3 + n, for
        /// example TRAINING_MACHINE_05 at 8; MAX is 15.
        /// </summary>
        TRAINING_MACHINE_01,
        TRAINING_MACHINE_02,
        TRAINING_MACHINE_03,
        TRAINING_MACHINE_04,
        TRAINING_MACHINE_05,
        TRAINING_MACHINE_06,
        TRAINING_MACHINE_07,
        TRAINING_MACHINE_08,
        TRAINING_MACHINE_09,
        TRAINING_MACHINE_10,
        TRAINING_MACHINE_11,
        MAX,
        NULL = -1
    }

    private enum eSwipe
    {
        /// <summary>
        /// SCROLL_ITEM_WINDOW is the only entry at 0, so MAX is 1.
        /// </summary>
        SCROLL_ITEM_WINDOW,
        MAX,
        NULL = -1
    }

    private enum eText
    {
        /// <summary>
        /// The entries run from MESSAGE at 0 to LEVEL_UP_SKILL_MESSAGE at 9, giving MAX = 10; the
        /// aliases after MAX copy existing values, so MAX stays 10.
        /// </summary>
        MESSAGE,
        SELECT_SKILL_CHARACTER_SERIF,
        SELECT_TRAINER_CHARACTER_NAME_00,
        SELECT_TRAINER_CHARACTER_NAME_01,
        SELECT_TRAINER_CHARACTER_NAME_02,
        SELECT_TRAINER_CHARACTER_SERIF,
        CONFIRM_TRAINING_MESSAGE,
        CONFIRM_LERN_NEW_SKILL_MESSAGE,
        FINISH_TRAINING_MESSAGE,
        LEVEL_UP_SKILL_MESSAGE,
        MAX,

        MESSAGE_BUY_NJG = MESSAGE,
        TRAINER_MESSEAGE = SELECT_SKILL_CHARACTER_SERIF,
        /// <summary>
        /// TRAINER_NAME_1 is 2 and TRAINER_NAME_3 is 4, the values of the 00 and 02 name entries.
        /// </summary>
        TRAINER_NAME_1 = SELECT_TRAINER_CHARACTER_NAME_00,
        TRAINER_NAME_3 = SELECT_TRAINER_CHARACTER_NAME_02,
        SELECT_TRAINER_PLATE_TEXT = SELECT_TRAINER_CHARACTER_SERIF,
        RESULT_1 = FINISH_TRAINING_MESSAGE,
        RESULT_SKILL_1 = LEVEL_UP_SKILL_MESSAGE,
    }

    private enum eTimingResult
    {
        /// <summary>
        /// MISS, GOOD and PERFECT are 0, 1 and 2, so MAX is 3 and NULL = -1 lies outside that
        /// range.
        /// </summary>
        MISS,
        GOOD,
        PERFECT,
        MAX,
        NULL = -1
    }

    private enum eTutorial
    {
        /// <summary>
        /// Five entries numbered 0 to 4, so MAX is 5 and NULL = -1 lies outside that range.
        /// </summary>
        LEVEL_UP_2,
        INJURY_MYSELF_2,
        INJURY_MYSELF,
        DOWN_CONDITION_NORMAL,
        NO_FIGHTING_SPIRIT,
        MAX,
        NULL = -1
    }

    private enum eWindow
    {
        /// <summary>
        /// SELECT_SKILL is the only entry at 0, so MAX is 1.
        /// </summary>
        SELECT_SKILL,
        MAX,
        NULL = -1
    }
}
