namespace SeltaVel.Common.ChalkBoards
{
    /// <summary>
    /// Call info base class - simply holds the info of the reflection type in a typed
    /// field, and the object.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class CallInfo<T>
    {
        
        /// <summary>
        /// The type relating to reflection functionality (in most cases - method info
        /// and property info).
        /// </summary>
        protected readonly T Info;
        
        /// <summary>
        /// The object whose properties and methods may be called with reflection.
        /// </summary>
        protected readonly object Obj;

        /// <summary>
        /// Creates the call info.
        /// </summary>
        /// <param name="obj">The object whose properties and methods may be called with reflection.</param>
        /// <param name="info">The reflection type relating to reflection functionality (in most cases - method info and property info).</param>
        public CallInfo(object obj, T info)
        {
            // Obj is the instance that reflected calls are invoked on; it is kept for the life of
            // the call info.
            Obj = obj;
            Info = info;
        }
    }
}
