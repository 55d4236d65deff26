namespace Together
{
    /// <summary>
    /// Values are explicit, so reordering the members keeps each tier's integer.
    /// </summary>
    public enum TGPayingUser
    {
        TGNonPayingUser = 0, // 无付费
        TGSmallPaymentUser = 1, // 低付费
        TGMediumPaymentUser = 2, // 中付费
        TGLargePaymentUser = 3, // 大付费
    }
}
