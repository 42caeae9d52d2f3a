using System;
using System.Collections;
using System.Collections.Generic;

namespace Facilities.classes
{
    /// <summary>
    /// Represents a mutable collection of possible combinations.
    /// </summary>
    /// <typeparam name="T">Type of the object.</typeparam>
    internal interface IMetaCollection<T> : IEnumerable<IList<T>>
    {
        /// <summary>
        /// Gets the total number of possible combinations.
        /// </summary>
        long Count { get; }

        /// <summary>
        /// Gets the behavior for generating the combinations.
        /// </summary>
        GenerateOption Type { get; }

        /// <summary>
        /// Gets the upper index value.
        /// </summary>
        int UpperIndex { get; }

        /// <summary>
        /// Gets the lower index value.
        /// </summary>
        int LowerIndex { get; }        
    }
}
