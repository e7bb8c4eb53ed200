/*
 * Numeric identifiers for the chat channels a message can belong to.
 */
namespace Nuzzle.Protocol.Enums
{
    public enum ChatChannelsMultiEnum
    {
        CHANNEL_GLOBAL = 0,
        CHANNEL_TEAM = 1,
        CHANNEL_GUILD = 2,
        CHANNEL_ALIGN = 3,
        CHANNEL_PARTY = 4,
        CHANNEL_SALES = 5,
        CHANNEL_SEEK = 6,
        CHANNEL_NOOB = 7,
        CHANNEL_ADMIN = 8,
        /// <summary>
        /// No member has the values 9 to 11, so channel numbers are not contiguous.
        /// </summary>
        CHANNEL_ADS = 12,
        CHANNEL_ARENA = 13
    }
}
