/*
 * Abstract base for entities: each subclass supplies its own Validate, and ToString renders the
 * runtime type name followed by the object's JSON serialization.
 */
using System;

namespace Entities.Common
{
    using Newtonsoft.Json;
    using Entities.Helpers;

    public abstract class Entity
    {
        public abstract ValidationResult Validate();

    #region Overrides of Object

        /// <summary>
        ///   Returns a <see cref = "T:System.String" /> that represents the current <see cref = "T:System.Object" />.
        /// </summary>
        /// <returns>
        ///   A <see cref = "T:System.String" /> that represents the current <see cref = "T:System.Object" />.
        /// </returns>
        public override string ToString()
        {
            // This serializes the runtime type's public properties, so a FindIdRequest prints as
            // its class name immediately followed by a JSON object, with no separator between
            // them.
            return this.GetType().Name + JsonConvert.SerializeObject(this);
        }

        #endregion
    }
}
