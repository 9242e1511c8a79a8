namespace ChartboostSDK
{
    /// <summary>
    /// <c>CBLevelType</c> provides general gaming levels used to evaluate user progress and behavior.
    /// </summary>
    public enum CBLevelType
    {
        /// <summary>
        /// Seetting highest level reached?
        /// </summary>
        HIGHEST_LEVEL_REACHED = 1, /* use for setting highest level reached? */

        /// <summary>
        /// Setting Player's current area level?
        /// </summary>
        CURRENT_AREA = 2, /* setting Player's current area level?*/

        /// <summary>
        /// Setting Player character's level?
        /// </summary>
        CHARACTER_LEVEL = 3, /* setting Player character's level?*/

        /// <summary>
        /// Using for generic sequential level purpose?
        /// </summary>
        OTHER_SEQUENTIAL = 4, /* using for generic sequential level purpose?*/

        /// <summary>
        /// NOT DOCUMENTED
        /// </summary>
        OTHER_NONSEQUENTIAL = 5,
    }
}
