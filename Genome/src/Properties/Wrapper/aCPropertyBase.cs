using System;
using System.Runtime.InteropServices;

namespace Genome.Properties.Wrapper
{
    /// <summary>
    /// Base of the property wrappers the property grid reads: a wrapper is created when it is made
    /// and destroyed when it is finalized or released.
    /// </summary>
    public abstract class aCPropertyBase
    {
        protected aCPropertyBase()
        {
            Create();
        }

        ~aCPropertyBase()
        {
            Destroy();
        }

        /// <summary>
        /// The type of the wrapped value.
        /// </summary>
        public new virtual System.Type GetType()
        {
            return base.GetType();
        }

        public virtual object GetValue()
        {
            return null;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        protected virtual bool Create()
        {
            return true;
        }

        protected virtual void Destroy()
        {
        }
    }
}
