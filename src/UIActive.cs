public enum UIActive {
    /// <summary>
    /// none is 0, the value an unset UIActive field holds.
    /// </summary>
    none,
    loginPanel,
    keyPanel,
    TipPanel,
    QRCodePanel
}
