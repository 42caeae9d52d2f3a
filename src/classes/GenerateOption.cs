namespace Facilities.classes
{
    /// <summary>
    /// Specify whether the combination may contain repeated elements.
    /// </summary>
    public enum GenerateOption
    {
        /// <summary>
        /// Zero is the default value, so an unset option means no repeated elements.
        /// </summary>
        WithoutRepetition = 0,
        WithRepetition = 1,
    }
}
