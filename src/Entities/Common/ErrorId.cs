namespace Entities.Common
{
    /// <summary>
    /// Differents Errors
    /// </summary>
    public enum ErrorId
    {
        /// <summary>
        /// There is no errors
        /// </summary>
        WithoutError = 0,
        /// <summary>
        /// Entity validations fails
        /// </summary>
        EntityValidation,
        /// <summary>
        /// Data Access Layer fails
        /// </summary>
        DataAccess,
        /// <summary>
        /// Business Configuration
        /// </summary>
        Business,
        /// <summary>
        /// WCF Services encountered exceptions
        /// </summary>
        Service,
    }
}
