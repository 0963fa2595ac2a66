namespace UAParser
{
    /// <summary>
    /// The raw String is kept beside the parsed OS, Device and UA, so a result can be compared with
    /// its input.
    /// </summary>
    public interface IUAParserOutput
    {
        /// <summary>
        /// Gets the original UA string.
        /// </summary>
        string String { get; }

        /// <summary>
        /// Gets the OS.
        /// </summary>
        OS OS { get; }

        /// <summary>
        /// Gets the Device.
        /// </summary>
        Device Device { get; }

        /// <summary>
        /// Gets the Browser.
        /// </summary>
        UserAgent UA { get; }

    }
}
