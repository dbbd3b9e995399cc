using com.prideren.zenberix.om;

namespace com.prideren.rapi
{
    #region Ignorable<T> class

    /// <summary>
    /// Represents a given input value with respect to a given option.  
    /// </summary>
    /// <typeparam name="T">Specifies the type of Value to be represented.</typeparam>
    public struct Ignorable<T>
    {
        #region ValueState enum

        /// <summary>
        /// Specification state of Ignorable value.  Ignorable values
        /// can be in one of three states Ignore, Clear or Use.  
        /// </summary>
        public enum ValueState
        {
            /// <summary>
            /// Value should be ignored.
            /// </summary>
            Ignore = 0,
            /// <summary>
            /// Value should be cleared.
            /// </summary>
            Clear = 1,
            /// <summary>
            /// Value should be used.  Value is clearly specified and should be used as the data specified 
            /// by this object.
            /// </summary>
            Use = 2
        }

        #endregion

        /// <summary>
        /// Used to indicate that data in this object is intended to be ignored.
        /// </summary>
        public bool Ignore
        {
            // For the three defined states exactly one of Ignore, Clear and Use is true. A State
            // cast from any other number makes all three false.
            get { return State == ValueState.Ignore; }
        }

        /// <summary>
        /// Used to indicate that the data in this object is intended to be Cleared.
        /// </summary>
        public bool Clear
        {
            get { return State == ValueState.Clear; }
        }

        /// <summary>
        /// Used to indicate that the data in this object is Valid.
        /// </summary>
        public bool Use
        {
            get { return State == ValueState.Use; }
        }

        /// <summary>
        /// Gets or sets the state.
        /// </summary>
        /// <value>The state.</value>
        public ValueState State
        {
            get { return _state; }
            set { _state = value; }
        }

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        /// <value>The value.</value>
        public T Value
        {
            get
            {
                // Reading Value is only allowed in the Use state. Clear and Ignore both throw,
                // even if a value was stored earlier.
                if (this.State != ValueState.Use)
                {
                    throw OMErrors.OMcreate(31, this, "Ignorable<T>.Value");
                }
                return _value;
            }
            set
            {
                // Storing a value does not change State, so callers must also set State to Use
                // before Value can be read back.
                _value = value;
            }
        }

        private T _value;
        private ValueState _state;
    }
    #endregion
}  // namespace rapi
