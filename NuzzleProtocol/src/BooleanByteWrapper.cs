namespace Nuzzle.Protocol
{
    public static class BooleanByteWrapper
    {
        /// <summary>
        /// Sets bit <paramref name="offset"/> of <paramref name="flag"/> when value is true, clears it otherwise.
        /// </summary>
        public static void setFlag(ref uint flag, int offset, bool value)
        {
            if (value)
                flag |= 1u << offset;
            else
                flag &= ~(1u << offset);
        }
    }
}
