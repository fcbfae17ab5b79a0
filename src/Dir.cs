public enum Dir {
    /// <summary>
    /// none is 0, the value an unset Dir field holds.
    /// </summary>
    none,
    up,
    down,
    left,
    right
}
