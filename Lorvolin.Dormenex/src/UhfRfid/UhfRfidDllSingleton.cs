using System.Diagnostics.CodeAnalysis;

namespace Lorvolin.Dormenex.UhfRfid
{
    /// <summary>
    /// Singleton class to get the instance of <see cref="UhfRfidDllWrapper" />.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1003:UseGenericEventHandlerInstances", Justification = "For performance improvement, custom EventHandler is used.")]
    [SuppressMessage("Microsoft.Design", "CA1812:AvoidUninstantiatedInternalClasses", Justification = "Please suppress to avoid ThreadPool in each Constructors.")]
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors", Justification = "You do not want to dispose UhfRfidDllWrapper instance. Please suppress a warning.")]
    internal class UhfRfidDllSingleton
    {
        /// <summary>
        /// Gets the singleton instance of <see cref="UhfRfidDllWrapper" />.
        /// </summary>
        /// <returns>Returns an instance of <see cref="UhfRfidDllWrapper" />.</returns>
        public static UhfRfidDllWrapper GetInstance()
        {
            // Every caller shares this one wrapper. The wrapper holds no per-reader state, because
            // each method takes the reader handle as an argument.
            return dllWrapper;
        }

        #region static area
        /// <summary>
        /// It is an UhfRfidDllWrapper of the singleton static.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1805:DoNotInitializeUnnecessarily", Justification = "Because the value is clearly shown, initialization is not omitted. ")]
        [SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields", Justification = "'field' is a required member for DLL import functions.")]
        private static UhfRfidDllWrapper dllWrapper = new UhfRfidDllWrapper();
        #endregion
    }
}
