/*
 * Console message kinds, numbered from zero: plain text, information or error.
 */
namespace Nuzzle.Protocol.Enums
{
    public enum ConsoleMessageTypeEnum
    {
        CONSOLE_TEXT_MESSAGE = 0,
        CONSOLE_INFO_MESSAGE = 1,
        CONSOLE_ERR_MESSAGE = 2
    }
}
