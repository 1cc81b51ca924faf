/*
 * A serializable exception that carries an optional message and inner exception and adds no state
 * of its own.
 */
using System;

namespace Pellaren.EEW.Core
{
    [Serializable]
    public class CoreWorkerException : Exception
    {
        public CoreWorkerException() { }
        public CoreWorkerException(string message) : base(message) { }
        public CoreWorkerException(string message, Exception inner) : base(message, inner) { }
    }
}
