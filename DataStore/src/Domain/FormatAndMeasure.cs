/*
 * Declares two enumerations, binding formats and length units, each with two values.
 */
namespace DataStore.Domain
{
    /// <summary>
    /// With no explicit values, Paperback is 0 and Hardcover is 1.
    /// </summary>
    public enum Format { Paperback, Hardcover }
    public enum Measure { Inch, Centimeter }
}
