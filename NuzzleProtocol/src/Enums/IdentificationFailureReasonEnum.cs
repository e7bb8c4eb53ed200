/*
 * Reasons an identification attempt failed, numbered from one, so no member has the value zero.
 */
namespace Nuzzle.Protocol.Enums
{
    public enum IdentificationFailureReasonEnum
    {
        BAD_VERSION = 1,
        WRONG_CREDENTIALS = 2,
        BANNED = 3,
        KICKED = 4,
        IN_MAINTENANCE = 5,
        TOO_MANY_ON_IP = 6,
        TIME_OUT = 7,
        BAD_IPRANGE = 8,
        CREDENTIALS_RESET = 9,
        EMAIL_UNVALIDATED = 10,
        /// <summary>
        /// The numbering jumps from 10 to 53, 99 and 100, so these values are fixed codes and not a
        /// sequence.
        /// </summary>
        SERVICE_UNAVAILABLE = 53,
        UNKNOWN_AUTH_ERROR = 99,
        SPARE = 100
    }
}
